// Stand-in for Unity's UI: a Text holds its text and an Image its sprite; nothing is drawn.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Image : Behaviour {
		public Sprite sprite;
	}
}
