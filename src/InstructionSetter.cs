/*
 * Fills the instruction screen's labels, one per character and bottle kind, with Russian text when
 * Steam reports the game language as "russian", and otherwise leaves the scene's text as it is.
 * Any left mouse press then loads the game scene.
 */
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class InstructionSetter : MonoBehaviour {
	public Text header;
	public Text player_desc;
	public Text bear_desc;

	public Text bd_desc;
	public Text bs_desc;
	public Text bh_desc;
	public Text bk_desc;

	public Text button;

	// Use this for initialization
	void Start () {
		if (SteamApps.GetCurrentGameLanguage() == "russian") {
			header.text = "Инструкция";
			player_desc.text = "вы";
			bear_desc.text = "ваш противник";
			bd_desc.text = "простая бутылка";
			bs_desc.text = "бутылка для переноса в рай";
			bh_desc.text = "бутылка для переноса в ад";
			bk_desc.text = "убивающая бутылка";
			button.text = "Нажмите для продолжения";
		}
	}

	// Update is called once per frame
	void Update() {
		if (Input.GetMouseButtonDown(0)) {
			SceneManager.LoadScene("GameScene");
		}
	}
}
