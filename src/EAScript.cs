using UnityEngine;
using UnityEngine.SceneManagement;

public class EAScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// A left click moves on to the disclaimer scene.
		if (Input.GetMouseButtonDown(0)) {
			SceneManager.LoadScene("Disclaimer");
		}
	}
}
