/*
 * Replaces the disclaimer screen's header, body and button labels with Russian text when Steam
 * reports the current game language as "russian"; for any other language the labels keep the text
 * set in the scene.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public class Disclaimer : MonoBehaviour {
	public Text header;
	public Text text;
	public Text button;

	// Use this for initialization
	void Start () {
		if (SteamApps.GetCurrentGameLanguage() == "russian") {
			header.text = "ВНИМАНИЕ";
			text.text = "Данная игра не несет цели никого оскорбить, создана только в развлекательных целях. Все совпадения с реальным миром случайны. Чрезмерное употребление алкоголя вредит вашему здоровью.";
			button.text = "Нажмите чтобы продолжить";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
