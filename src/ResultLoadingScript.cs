using UnityEngine;
using Steamworks;
using UnityEngine.UI;

public class ResultLoadingScript : MonoBehaviour {
	public Transform currentScoreTransform;
	public Transform recordTransform;

	private string result;
	private string record;
	// Use this for initialization
	void Start () {
		if (SteamApps.GetCurrentGameLanguage() == "russian") {
			// The Russian text takes the noun form from GetBottleName, while the English text
			// always says "bottles".
			result = "Вы пробежали " + PlayerPrefs.GetFloat("meters") + "м и собрали " + PlayerPrefs.GetFloat("coins") + GetBottleName(PlayerPrefs.GetFloat("coins"));
			record = "Ваш рекорд был когда вы пробежали " + PlayerPrefs.GetFloat("maxMeters") + "м и собрали " + PlayerPrefs.GetFloat("maxCoins") + GetBottleName(PlayerPrefs.GetFloat("maxCoins"));
		} else {
			result = "You reached " + PlayerPrefs.GetFloat("meters") + " meters and collected " + PlayerPrefs.GetFloat("coins") + " bottles";
			record = "Your record is " + PlayerPrefs.GetFloat("maxMeters") + " meters and " + PlayerPrefs.GetFloat("maxCoins") + " bottles";
		}		
		currentScoreTransform.GetComponent<Text>().text = result;
		recordTransform.GetComponent<Text>().text = record;
	}

	/// <summary>
	/// Picks the Russian form of "bottle" from the last two digits. 5–20 gives бутылок; otherwise a
	/// last digit of 2–4 gives бутылки, 5–9 or 0 gives бутылок and 1 gives бутылку. For example, 21
	/// gives бутылку, 112 бутылок, 23 бутылки and 30 бутылок.
	/// </summary>
	private string GetBottleName(float num) {
		float lastTwoDigits = num % 100;
		float lastDigit = num % 10;
		string bottleName = string.Empty;
		if (lastTwoDigits > 4 && lastTwoDigits < 21) {
			bottleName = " бутылок";
		} else if (lastDigit > 1 && lastDigit < 5) {
			bottleName = " бутылки";
		} else if (lastDigit > 4 || lastDigit == 0) {
			bottleName = " бутылок";
		} else if (lastDigit == 1) {
			bottleName = " бутылку";
		}
		return bottleName;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
