/*
 * Switches between a 1280x720 window and fullscreen at the last entry of Screen.resolutions,
 * storing the choice under the "fullscreen" key. Start restores the stored mode, defaulting to
 * windowed, and the button toggles between the two.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetResolution : MonoBehaviour {
	Resolution[] res;
	/// <summary>
	/// 0 means windowed and 1 fullscreen; it mirrors the stored key and decides which way the
	/// button switches.
	/// </summary>
	int state;
	public Sprite FullscreenModeSprite;
	public Sprite WindowModeSprite;

	// Use this for initialization
	void Start () {
		res = Screen.resolutions;
		Application.targetFrameRate = 60;

		state = 0;
		if (PlayerPrefs.HasKey("fullscreen")) {
			if (PlayerPrefs.GetInt("fullscreen") == 0)
				GoWindow();
			else if (PlayerPrefs.GetInt("fullscreen") == 1)
				GoFullscreen();
		} else {
			GoWindow();
		}
	}

	public void ButtonEventListener() {
		if (state == 0) {
			GoFullscreen();
		} else if (state == 1) {
			GoWindow();
		}
	}

	public void GoFullscreen() {
		Screen.SetResolution(res[res.Length - 1].width, res[res.Length - 1].height, true);
		// The icon changes only on a real switch, so starting windowed keeps the scene's sprite; a
		// stored value other than 0 or 1 applies neither mode.
		if (state == 0) {
			GetComponent<Image>().sprite = WindowModeSprite;
		}
		state = 1;
		PlayerPrefs.SetInt("fullscreen", state);
	}

	public void GoWindow() {
		Screen.SetResolution(1280, 720, false);
		if (state == 1) {
			GetComponent<Image>().sprite = FullscreenModeSprite;
		}
		state = 0;
		PlayerPrefs.SetInt("fullscreen", state);
	}
}
