/*
 * Shows lifetime totals and the best run from PlayerPrefs on the results screen, after SetDefaults
 * has created any missing stored value, so a first launch shows zeros.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestartScript : MonoBehaviour {
	public Text TotalText;
	public Text HighscoreText;

	// Use this for initialization
	void Start() {
		SetDefaults ();
		if (!PlayerPrefs.HasKey("currentSkin")) {
			PlayerPrefs.SetString("currentSkin", "default");
		}
		// Meters and coins go on separate lines; for example, 1200 meters and 35 coins give
		// "Total:\n1200 m\n 35".
		TotalText.text = "Total:\n" + PlayerPrefs.GetFloat("totalMeters").ToString() + " m\n " + PlayerPrefs.GetFloat("totalCoins").ToString();
		HighscoreText.text = "Highscore:\n" + PlayerPrefs.GetFloat("maxMeters").ToString() + " m\n" + PlayerPrefs.GetFloat("maxCoins").ToString() + " ";
	}

	// Update is called once per frame
	void Update() {

	}

	/// <summary>
	/// Writes a starting value only for keys that are absent, so existing values are kept apart
	/// from the cap below; most counters start at 0, while ach_gl starts at 1 and ach_loc at -1.
	/// </summary>
	void SetDefaults() {
		if (!PlayerPrefs.HasKey("currentSkin")) {
			PlayerPrefs.SetString("currentSkin", "default");
		}
		if (!PlayerPrefs.HasKey("meters")) {
			PlayerPrefs.SetFloat("meters", 0);
		}
		if (!PlayerPrefs.HasKey("coins")) {
			PlayerPrefs.SetFloat("coins", 0);
		}
		if (!PlayerPrefs.HasKey("maxMeters")) {
			PlayerPrefs.SetFloat("maxMeters", 0);
		}
		if (!PlayerPrefs.HasKey("maxCoins")) {
			PlayerPrefs.SetFloat("maxCoins", 0);
		}
		if (!PlayerPrefs.HasKey("totalMeters")) {
			PlayerPrefs.SetFloat("totalMeters", 0);
		}
		if (!PlayerPrefs.HasKey("totalCoins")) {
			PlayerPrefs.SetFloat("totalCoins", 0);
		}
		if (!PlayerPrefs.HasKey("ach_gl")) {
			PlayerPrefs.SetFloat("ach_gl", 1);
		}
		if (!PlayerPrefs.HasKey("ach_loc")) {
			PlayerPrefs.SetFloat("ach_loc", -1);
		}
		if (!PlayerPrefs.HasKey("totalBalalaikas")) {
			PlayerPrefs.SetFloat("totalBalalaikas", 0);
		}
		if (!PlayerPrefs.HasKey("totalMatreshkas")) {
			PlayerPrefs.SetFloat("totalMatreshkas", 0);
		}
		if (!PlayerPrefs.HasKey("playsTotal")) {
			PlayerPrefs.SetFloat("playsTotal", 0);
		}
		if (!PlayerPrefs.HasKey("totalSkyBottles")) {
			PlayerPrefs.SetFloat("totalSkyBottles", 0);
		}
		if (!PlayerPrefs.HasKey("totalHellBottles")) {
			PlayerPrefs.SetFloat("totalHellBottles", 0);
		}
		if (!PlayerPrefs.HasKey("totalDeathBottles")) {
			PlayerPrefs.SetFloat("totalDeathBottles", 0);
		}
		// Caps ach_gl at 127 and then sets ach_loc to 30; for example, a stored 200 becomes 127,
		// while exactly 127 is left untouched.
		if (PlayerPrefs.GetFloat("ach_gl") > 127) {
			PlayerPrefs.SetFloat("ach_gl", 127);
			PlayerPrefs.SetFloat("ach_loc", 30);
		}
	}
}
