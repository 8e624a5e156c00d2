using UnityEngine;
using UnityEngine.SceneManagement;

public class ToMenuButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClick()
    {
        SceneManager.LoadScene("MenuScene");
    }

    /// <summary>
    /// Reloads GameScene for a new run, the same as RestartButtonScript.OnClick.
    /// </summary>
    public void OnRetryClick()
    {
        SceneManager.LoadScene("GameScene");
    }
}
