using Steamworks;
using UnityEngine;
using UnityEngine.UI;

public class Initializer : MonoBehaviour {
	public Text header;
	public Text message;
	public Text button;
	
	// Use this for initialization
	void Start () {
		try {
			// If the game was not started through Steam, Steam relaunches it and this copy quits.
			if (SteamAPI.RestartAppIfNecessary((AppId_t)604490)) {
				Application.Quit();
			}
			// Initializes the Steamworks API.
			// If this returns false then this indicates one of the following conditions:
			// [*] The Steam client isn't running. A running Steam client is required to provide implementations of the various Steamworks interfaces.
			// [*] The Steam client couldn't determine the App ID of game. If you're running your application from the executable or debugger directly then you must have a steam_appid.txt in your game directory next to the executable, with your app ID in it and nothing else.
			// [*] Your application is not running under the same OS user context as the Steam client, such as a different user or administration access level.
			// [*] Ensure that you own a license for the App ID on the currently active Steam account. Your game must show up in your Steam library.
			// [*] Your App ID is not completely set up, i.e. in Release State: Unavailable, or it's missing default packages.
			// Valve's documentation for this is located here:
			// https://partner.steamgames.com/doc/sdk/api#initialization_and_shutdown
			else if (!SteamAPI.Init()) {
				Application.Quit();
			}
		} catch (System.DllNotFoundException e) { // We catch this exception here, as it will be the first occurence of it.
			Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib.\n" + e, this);
			Application.Quit();
		}

		// Texts keep their scene values unless the client reports Russian.
		if (SteamApps.GetCurrentGameLanguage() == "russian") {
			header.text = "РАННИЙ ДОСТУП";
			message.text = "Эта игра находится в раннем доступе\nЗдесь может быть много багов\nИх будут исправлять";
			button.text = "Нажмите для продолжения";
		}
	}
}
