// The example host's scenes: Unity keeps them in scene files, so here each scene's objects are built
// in code, wired as the scripts' fields need them. There is no art; sizes and heights are the
// host's: the ground's surface is at y -1.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using stuff;

public static class Scenes {
	/// <summary>
	/// Layer of every ground and platform box. The runner's ground mask is 1 &lt;&lt; 8 = 256, and
	/// OverlapCircleAll keeps only colliders whose layer bit is in that mask.
	/// </summary>
	public const int GroundLayer = 8;

	// The buttons of the loaded scene, by name, with what a click on each calls.
	public static readonly Dictionary<string, Action> buttons = new Dictionary<string, Action>();

	/// <summary>
	/// Used by the tests. It points the engine at Build and then loads. Program installs its own
	/// build hook instead.
	/// </summary>
	public static void Load(string scene) {
		Engine.build = Build;
		Engine.Load(scene);
	}

	public static void Build(string scene) {
		// Emptied first so that buttons of the previous scene can no longer be clicked. An unknown
		// scene name builds nothing and leaves the map empty.
		buttons.Clear();
		switch (scene) {
		case "EA":
			// Both scripts share one object. Each label is an object of its own, named as the
			// tests and the host's printout look it up.
			Initializer initializer = new GameObject("EA").AddComponent<Initializer>();
			initializer.gameObject.AddComponent<EAScript>();
			initializer.header = Label("Header", "EARLY ACCESS");
			initializer.message = Label("Message", "This game is in early access\nThere may be many bugs\nThey will be fixed");
			initializer.button = Label("Button", "Click to continue");
			break;
		case "Disclaimer":
			Disclaimer disclaimer = new GameObject("Disclaimer").AddComponent<Disclaimer>();
			disclaimer.gameObject.AddComponent<DisclaimerScript>();
			disclaimer.header = Label("Header", "WARNING");
			disclaimer.text = Label("Text", "This game is not meant to offend anyone. Drinking too much alcohol harms your health.");
			disclaimer.button = Label("Button", "Click to continue");
			break;
		case "MenuScene":
			Menu();
			break;
		case "Instruction":
			InstructionSetter instruction = new GameObject("Instruction").AddComponent<InstructionSetter>();
			instruction.header = Label("Header", "Instruction");
			instruction.player_desc = Label("Player", "you");
			instruction.bear_desc = Label("Bear", "your enemy");
			instruction.bd_desc = Label("Bottle", "a plain bottle");
			instruction.bs_desc = Label("HeavenBottle", "a bottle that takes you to heaven");
			instruction.bh_desc = Label("HellBottle", "a bottle that takes you to hell");
			instruction.bk_desc = Label("DeathBottle", "a bottle that kills");
			instruction.button = Label("Button", "Click to continue");
			break;
		case "GameScene":
			Game();
			break;
		case "ResultScene":
			ResultLoadingScript result = new GameObject("Result").AddComponent<ResultLoadingScript>();
			// Only the transforms are handed over. The Text added by Label is what the tests read
			// back as Score and Record.
			result.currentScoreTransform = Label("Score", "").transform;
			result.recordTransform = Label("Record", "").transform;
			// Each button's name is both its object's name and its key in buttons. Menu and Retry
			// use the same script type but bind different handlers.
			Button<RestartButtonScript>("Restart", script => script.OnClick);
			Button<ToMenuButtonScript>("Menu", script => script.OnClick);
			Button<ToMenuButtonScript>("Retry", script => script.OnRetryClick);
			break;
		}
	}

	static void Menu() {
		SteamScript steam = new GameObject("Steam").AddComponent<SteamScript>();
		// The caption Text goes on the button's own object, so Text("Play") in the tests finds it
		// under the button's name.
		steam.PlayButtonText = Button<PlayButtonScript>("Play", script => script.OnClick).gameObject.AddComponent<Text>();
		steam.ExitButtonText = Button<ExitButtonScript>("Exit", script => script.OnClick).gameObject.AddComponent<Text>();
		SetResolution screen = Button<SetResolution>("Screen", script => script.ButtonEventListener);
		screen.FullscreenModeSprite = new Sprite { name = "fullscreen" };
		screen.WindowModeSprite = new Sprite { name = "window" };
		// The image starts on the fullscreen sprite. The toggle test expects the window sprite
		// once fullscreen is on, and the fullscreen one again after switching back.
		screen.gameObject.AddComponent<Image>().sprite = screen.FullscreenModeSprite;
		RestartScript totals = new GameObject("Totals").AddComponent<RestartScript>();
		totals.TotalText = Label("Total", "");
		totals.HighscoreText = Label("Highscore", "");
		// The menu background gets no player. The tests still expect it to move by its speed every
		// frame.
		Parallax(null);
	}

	static void Game() {
		GameObject cam = new GameObject("Main Camera");
		// The camera starts 1.25 ahead of and 0.25 above the origin. The camera test expects the
		// same 1.25 lead over the runner's x, and y 0.25.
		cam.transform.position = new Vector3(1.25f, 0.25f, -10);
		GameObject uiCamera = new GameObject("UI Camera");
		uiCamera.AddComponent<Blur>();
		uiCamera.AddComponent<CameraMotionBlur>();

		// A 0.6 by 1 box at y -0.5 has its bottom at -1, exactly on the ground's surface, so the
		// first physics step lands it without a fall. A gravityScale of 3 makes one step's loss of
		// speed 9.81 × 3 × 0.02 ≈ 0.589, the Gravity the tests use.
		GameObject player = Box("Player", "Player", -0.5f, 0.6f, 1);
		player.AddComponent<Rigidbody2D>().gravityScale = 3;
		player.AddComponent<Animator>();
		// The child is created first and then placed 0.5 below the player's centre. That puts it
		// at the feet, on y -1.
		new GameObject("GroundCheck").transform.parent = player.transform;
		player.transform.Find("GroundCheck").localPosition = new Vector3(0, -0.5f, 0);
		PlatformerCharacter2D runner = player.AddComponent<PlatformerCharacter2D>();
		runner.m_WhatIsGround = 1 << GroundLayer;
		runner.metersElement = Label("Meters", "").transform;
		runner.bottlesElement = Label("Bottles", "").transform;
		runner.UICamera = uiCamera.transform;
		runner.MainCamera = cam.transform;
		player.AddComponent<Platformer2DUserControl>().cam = cam;

		Camera2DFollow follow = cam.AddComponent<Camera2DFollow>();
		follow.target = player.transform;
		follow.player = player;
		follow.UICamera = uiCamera;
		// The three backgrounds are empty objects. The camera test expects only the current
		// world's one to stay active.
		follow.EarthBG = new GameObject("EarthBG");
		follow.SkyBG = new GameObject("SkyBG");
		follow.HellBG = new GameObject("HellBG");

		LevelGenerator generator = cam.AddComponent<LevelGenerator>();
		generator.player = player;
		generator.Camera = cam;
		// Each array holds three prefabs indexed by world: hell, earth, sky.
		generator.SmallPlatforms = Platforms("small", 1.5f, 1);
		generator.BigPlatforms = Platforms("big", 3, 1);
		generator.DoublePlatforms = Platforms("double", 1.5f, 2);
		generator.TriplePlatforms = Platforms("triple", 1.5f, 3);
		// Prefab takes each template out of the scene at once, so only clones made by Instantiate
		// are found, moved or collided with.
		generator.Grounds = new[] { Engine.Prefab(Ground()) };
		// "Bottle" is listed twice, so indices 0 and 1 are both plain bottles. The tests use 2
		// heaven, 3 hell, 4 earth and 5 death. Each bottle is a 0.4 by 0.6 box at y -0.5, spanning
		// -0.8 to -0.2.
		generator.Bottles = Array.ConvertAll(new[] { "Bottle", "Bottle", "HeavenBottle", "HellBottle", "EarthBottle", "deathbottle" }, tag => Engine.Prefab(Box(tag, tag, -0.5f, 0.4f, 0.6f)));
		generator.Powerups = Array.ConvertAll(new[] { "balalaika", "matreshka" }, tag => Engine.Prefab(Box(tag, tag, -0.46f, 0.5f, 0.6f)));
		// At y -0.4 with a drop of 0.3, a bear's 0.8 by 0.6 box spans -1.0 to -0.4, resting on the
		// ground's surface.
		generator.Bear = Engine.Prefab(Box("Bear", "Enemy", -0.4f, 0.8f, 0.6f, 0.3f));
		generator.HatBear = Engine.Prefab(Box("HatBear", "Enemy", -0.4f, 0.8f, 0.6f, 0.3f));

		PauseScript pause = cam.AddComponent<PauseScript>();
		pause.player = player.transform;
		pause.cam = cam.transform;
		PauseMenuScript pauseMenu = new GameObject("PauseMenu").AddComponent<PauseMenuScript>();
		// The pause buttons go in the same map as the Result scene's, so the tests click them by
		// name.
		buttons["Resume"] = pauseMenu.onResume;
		buttons["Restart"] = pauseMenu.onRestart;
		buttons["Menu"] = pauseMenu.onMenu;

		Parallax(player);
		// This ground tile stays in the scene under the starting runner. It spans x -16 to 16.
		// Physics2D ignores z, so the 10 only changes its depth.
		Ground().transform.position = new Vector3(0, 0, 10);
		// A trigger strip 100000 wide, spanning y -8.5 to -7.5. The fall tests reach it by
		// teleporting the runner to y -8.
		Box("Death", "death", -8, 100000, 1).GetComponent<Collider2D>().isTrigger = true;
	}

	static Text Label(string name, string text) {
		Text label = new GameObject(name).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// click picks the handler off the new script, so the Action acts on that instance. A second
	/// button with the same name replaces the first one's entry.
	/// </summary>
	static T Button<T>(string name, Func<T, Action> click) where T : Component, new() {
		T script = new GameObject(name).AddComponent<T>();
		buttons[name] = click(script);
		return script;
	}

	static void Parallax(GameObject player) {
		ParallaxMover parallax = new GameObject("Background").AddComponent<ParallaxMover>();
		parallax.Player = player;
		parallax.firstElement = new GameObject("Background 1");
		parallax.secondElement = new GameObject("Background 2");
		parallax.firstElement.transform.parent = parallax.transform;
		parallax.secondElement.transform.parent = parallax.transform;
		// The second background starts 20 to the right of the first, at the rightSide mark, with
		// leftSide at -20.
		parallax.secondElement.transform.localPosition = new Vector3(20, 0, 0);
		parallax.leftSide = -20;
		parallax.rightSide = 20;
		parallax.speed = -0.02f;
	}

	// A box collider at x 0 and the given height, whose box is offset down by drop.
	static GameObject Box(string name, string tag, float y, float width, float height, float drop = 0) {
		GameObject box = new GameObject(name) { tag = tag };
		box.transform.position = new Vector3(0, y, 0);
		Collider2D collider = box.AddComponent<Collider2D>();
		collider.size = new Vector2(width, height);
		collider.offset = new Vector2(0, -drop);
		return box;
	}

	// A ground tile: LevelGenerator puts it at y 0, with its surface at -1.
	static GameObject Ground() {
		// 32 wide, 1 high and dropped 1.5: at y 0 the box spans x -16 to 16 and y -2 to -1.
		GameObject ground = Box("Ground", "Platform", 0, 32, 1, 1.5f);
		ground.layer = GroundLayer;
		return ground;
	}

	// One platform a world, at index mode + 1: hell, earth, sky; double and triple ones have more
	// levels above. At y 0 the surface is at -0.2; as the floor of sky and hell, at y -0.7851, it is
	// near the ground's.
	static GameObject[] Platforms(string kind, float width, int levels) {
		return Array.ConvertAll(new[] { "hell", "earth", "sky" }, world => {
			// The tag joins kind and world, for example big_sky, which the tests look up. At y
			// -0.7851 the surface is at -0.9851.
			GameObject platform = Box(kind + " " + world, kind + "_" + world, 0, width, 0.5f, 0.45f);
			platform.layer = GroundLayer;
			for (int level = 1; level < levels; level++) {
				// Upper levels are untagged children 1.2 apart. A triple at y 0 therefore has
				// surfaces at -0.2, 1.0 and 2.2. As children they are cloned with it, and Prefab
				// takes them out of the scene with it.
				GameObject part = Box("level", "Untagged", 1.2f * level, width, 0.5f, 0.45f);
				part.layer = GroundLayer;
				part.transform.parent = platform.transform;
			}
			return Engine.Prefab(platform);
		});
	}
}
