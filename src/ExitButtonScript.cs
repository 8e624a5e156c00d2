using UnityEngine;

public class ExitButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick()
	{
		// Application.Quit has no effect inside the editor.
		Application.Quit();
	}
}
