/*
 * Pause menu buttons. Each one first calls PauseExit on the camera named "Main Camera", which
 * restores time scale 1 and the camera height; restart and menu then load their scene, so that
 * scene does not start with time frozen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PauseMenuScript : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {

    }

    public void onResume() {
        GameObject.Find("Main Camera").GetComponent<PauseScript>().PauseExit();
    }

    public void onRestart() {
        GameObject.Find("Main Camera").GetComponent<PauseScript>().PauseExit();
        SceneManager.LoadScene("GameScene");
    }

    public void onMenu() {
		GameObject.Find("Main Camera").GetComponent<PauseScript>().PauseExit();
		SceneManager.LoadScene("MenuScene");
    }
}
