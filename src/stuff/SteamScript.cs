using Steamworks;
using UnityEngine;
using UnityEngine.UI;

namespace stuff {
	public class SteamScript : MonoBehaviour {
		public Text PlayButtonText;
		public Text ExitButtonText;


		// Use this for initialization
		void Start() {
			// Both branches set the texts, so the scene's own values are always replaced.
			if (SteamApps.GetCurrentGameLanguage() == "russian") {
				PlayButtonText.text = "Играть";
				ExitButtonText.text = "Выйти";
			} else {
				PlayButtonText.text = "Play";
				ExitButtonText.text = "Exit";
			}
		}

		// Update is called once per frame
		void Update() {

		}
	}
}
