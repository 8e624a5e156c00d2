using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButtonScript : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void OnClick()
    {
        // Only the presence of the key matters; its value is not read here. A first play goes
        // through the instructions.
        if (PlayerPrefs.HasKey("tutorial"))
            SceneManager.LoadScene("GameScene");
        else {
            PlayerPrefs.SetFloat("tutorial", 2.5f);
            SceneManager.LoadScene("Instruction");
        }
	}
}
