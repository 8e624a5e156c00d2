using System;
using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using stuff;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from cleared PlayerPrefs and Steam records, in English, and drives the
/// example's scenes frame by frame.
/// </summary>
public abstract class GameTest {
	protected const float Gravity = 9.81f * 3 * 0.02f;

	protected GameTest() {
		PlayerPrefs.DeleteAll();
		SteamUserStats.achieved.Clear();
		SteamUserStats.stored.Clear();
		Language("english");
		Time.timeScale = 1;
		Engine.quit = false;
		Screen.SetResolution(1280, 720, false);
	}

	protected static void Language(string language) {
		Environment.SetEnvironmentVariable("STEAM_LANGUAGE", language);
	}

	protected static void Load(string scene) {
		Scenes.Load(scene);
		Engine.Frame();
	}

	protected static void Frames(int count, params string[] keys) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(keys);
		}
	}

	protected static void Click(string button) {
		Scenes.buttons[button]();
		Engine.Frame();
	}

	protected static T Find<T>(string name) where T : class {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string Text(string name) {
		return Find<Text>(name).text;
	}

	protected static GameObject Player => GameObject.Find("Player");
	protected static PlatformerCharacter2D Runner => Find<PlatformerCharacter2D>("Player");
	protected static LevelGenerator Generator => Find<LevelGenerator>("Main Camera");
	protected static Camera2DFollow Follow => Find<Camera2DFollow>("Main Camera");

	// Puts a clone of one of the scene's prefabs where the runner is, for it to run into.
	protected static GameObject Place(GameObject prefab) {
		return UnityEngine.Object.Instantiate(prefab, Player.transform.position, Quaternion.identity);
	}

	// Runs frames with the runner held in the air at its x, out of everything's way.
	protected static void Hover(int count) {
		float x = Player.transform.position.x;
		for (int i = 0; i < count; i++) {
			Teleport(x, 20);
			Engine.Frame();
		}
	}

	protected static void Teleport(float x, float y) {
		Player.transform.position = new Vector3(x, y, 0);
	}

	protected static bool Stored(string achievement) {
		return SteamUserStats.stored.Contains(achievement);
	}

	protected static GameObject[] Tagged(string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}
}
