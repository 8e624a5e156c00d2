/*
 * Any left mouse button press on this screen loads the main menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DisclaimerScript : MonoBehaviour {
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			SceneManager.LoadScene("MenuScene");
		}
	}
}
