/*
 * xUnit tests that build a scene with Load, a scene load plus one frame, and then drive it. They
 * press keys through Engine.Frame, click through Scenes.buttons and read results back from named
 * objects, PlayerPrefs and the Steam achievements stored. Runner, Generator and Follow are the
 * scripts on the Player and Main Camera objects. Place clones a prefab onto the runner, so the
 * contact comes at the next physics step. Engine, prefs and Steam state are all static, so the
 * base class resets them for each test and parallel runs are switched off.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// One test for each thing the game does, in the order a player meets them.
public class JobTests : GameTest {
	[Theory]
	[InlineData("english", "EARLY ACCESS", "Click to continue")]
	[InlineData("russian", "РАННИЙ ДОСТУП", "Нажмите для продолжения")]
	public void Start_SteamRefuses_GameQuits_TextsFollowLanguage(string language, string header, string button) {
		Language(language);
		Load("EA");
		// SteamAPI.Init always refuses here, so the EA scene has asked to quit by the end of its
		// first frame. The labels are still expected in the chosen language.
		Assert.True(Engine.quit);
		Assert.Equal(header, Text("Header"));
		Assert.Equal(button, Text("Button"));
	}

	[Fact]
	public void EarlyAccess_ClickLoadsDisclaimer() {
		Load("EA");
		// LoadScene only records the next scene, so the switch happens at the end of this one
		// frame.
		Engine.Frame("click");
		Assert.Equal("Disclaimer", Engine.scene);
	}

	[Fact]
	public void Disclaimer_RussianTexts_ClickLoadsMenu() {
		Language("russian");
		Load("Disclaimer");
		Assert.Equal("ВНИМАНИЕ", Text("Header"));
		Assert.Equal("Нажмите чтобы продолжить", Text("Button"));
		Engine.Frame("click");
		Assert.Equal("MenuScene", Engine.scene);
	}

	[Theory]
	[InlineData("english", "Play", "Exit")]
	[InlineData("russian", "Играть", "Выйти")]
	public void Menu_Captions(string language, string play, string exit) {
		Language(language);
		Load("MenuScene");
		Assert.Equal(play, Text("Play"));
		Assert.Equal(exit, Text("Exit"));
	}

	[Fact]
	public void Menu_DefaultsAbsentKeys_KeepsPresentOnes_ShowsTotalsAndHighscore() {
		PlayerPrefs.SetFloat("maxMeters", 42);
		PlayerPrefs.SetFloat("totalCoins", 7);
		PlayerPrefs.SetFloat("totalSkyBottles", 3);
		Load("MenuScene");
		Assert.Equal(42, PlayerPrefs.GetFloat("maxMeters"));
		Assert.Equal(3, PlayerPrefs.GetFloat("totalSkyBottles"));
		Assert.Equal(1, PlayerPrefs.GetFloat("ach_gl"));
		Assert.Equal(-1, PlayerPrefs.GetFloat("ach_loc"));
		Assert.All(new[] { "totalBalalaikas", "totalMatreshkas", "totalHellBottles", "totalDeathBottles" }, key => Assert.True(PlayerPrefs.HasKey(key)));
		// The expected strings are exact, spaces included. totalMeters was absent and shows as 0
		// m, next to the 7 coins. Highscore shows maxMeters 42.
		Assert.Equal("Total:\n0 m\n 7", Text("Total"));
		Assert.Equal("Highscore:\n42 m\n0 ", Text("Highscore"));
	}

	[Fact]
	public void Play_FirstGoesThroughInstruction_LaterStraightToGame() {
		Load("MenuScene");
		Click("Play");
		Assert.Equal("Instruction", Engine.scene);
		Assert.True(PlayerPrefs.HasKey("tutorial"));
		// PlayerPrefs is kept across loads, so the tutorial key set by the first Play sends the
		// second one straight to the game.
		Load("MenuScene");
		Click("Play");
		Assert.Equal("GameScene", Engine.scene);
	}

	[Fact]
	public void Exit_QuitsTheGame() {
		Load("MenuScene");
		Click("Exit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void ScreenButton_TogglesFullscreen_SwapsSprite_RestoresSavedMode() {
		Load("MenuScene");
		Click("Screen");
		Assert.True(Screen.fullScreen);
		// Going fullscreen picks 1920 by 1080, the larger of the two resolutions the stub Screen
		// offers.
		Assert.Equal(1920, Screen.width);
		Assert.Equal("window", Find<Image>("Screen").sprite.name);
		Assert.Equal(1, PlayerPrefs.GetInt("fullscreen"));

		// The mode is reset by hand, so the reload must restore fullscreen from the saved key
		// alone.
		Screen.SetResolution(1280, 720, false);
		Load("MenuScene");
		Assert.True(Screen.fullScreen);
		Assert.Equal("window", Find<Image>("Screen").sprite.name);
		Click("Screen");
		Assert.False(Screen.fullScreen);
		Assert.Equal(1280, Screen.width);
		Assert.Equal("fullscreen", Find<Image>("Screen").sprite.name);
		Assert.Equal(0, PlayerPrefs.GetInt("fullscreen"));
	}

	[Fact]
	public void Parallax_MovesBySpeed_InGameOnlyWhileRunnerLives() {
		Load("MenuScene");
		AssertParallaxMoves(-0.02f);
		Load("GameScene");
		AssertParallaxMoves(-0.02f);
		// A bear cloned onto the runner kills it at the next physics step. After that, the game's
		// background is expected to stand still.
		Place(Generator.Bear);
		Engine.Frame();
		Assert.False(Runner.alive);
		AssertParallaxMoves(0);
	}

	static void AssertParallaxMoves(float by) {
		Transform first = GameObject.Find("Background 1").transform, second = GameObject.Find("Background 2").transform;
		float firstX = first.localPosition.x, secondX = second.localPosition.x;
		Engine.Frame();
		// Four decimals absorb the float drift of the -0.02 step.
		Assert.Equal(firstX + by, first.localPosition.x, 4);
		Assert.Equal(secondX + by, second.localPosition.x, 4);
	}

	[Fact]
	public void Instruction_RussianTexts_ClickLoadsGame() {
		Language("russian");
		Load("Instruction");
		Assert.Equal("Инструкция", Text("Header"));
		Assert.Equal("убивающая бутылка", Text("DeathBottle"));
		Engine.Frame("click");
		Assert.Equal("GameScene", Engine.scene);
	}

	[Fact]
	public void Running_SpeedRises_HudShowsMetersAndBottles_RunAnimation() {
		// With currentSkin set to default, the run animation is expected to be played as
		// default_r.
		PlayerPrefs.SetString("currentSkin", "default");
		Load("GameScene");
		Frames(9);
		Assert.Equal(1.02f, Runner.m_MaxSpeed, 4);
		Assert.True(Player.transform.position.x > 0);
		Assert.Equal("default_r", Player.GetComponent<Animator>().state);
		// x 10.7 on the ground's surface is expected to show as 10 m, so the display drops the
		// fraction.
		Teleport(10.7f, -0.5f);
		Engine.Frame();
		Assert.Equal("10 m", Text("Meters"));
		Assert.Equal("0", Text("Bottles"));
	}

	[Fact]
	public void Jumping_GroundJump_ThenOneAirJumpAtAQuarter_CountsTheGroundJump() {
		// Loading the menu first sets ach_loc to -1, so the 0 after the ground jump shows that the
		// jump was counted.
		Load("MenuScene");
		Load("GameScene");
		Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
		Engine.Frame("click");
		// Gravity is one step's loss, 9.81 × 3 × 0.02 = 0.5886. The click jump sets the speed to
		// 8, and the same frame's physics step takes Gravity off, leaving 7.4114.
		Assert.Equal(8 - Gravity, body.velocity.y, 3);
		Assert.Equal(0, PlayerPrefs.GetFloat("ach_loc"));
		Assert.True(Stored("NEW_ACHIEVEMENT_1_0"));
		Frames(3);
		float vy = body.velocity.y;
		// The air jump adds 2 to the current speed. The space press after it is expected to add
		// nothing, so there is only one air jump.
		Engine.Frame("up");
		Assert.Equal(vy + 2 - Gravity, body.velocity.y, 3);
		vy = body.velocity.y;
		Engine.Frame("space");
		Assert.Equal(vy - Gravity, body.velocity.y, 3);
	}

	[Fact]
	public void Bottles_AreRemoved_PlainOnesCount_WorldBottlesSwitchWorld() {
		Load("GameScene");
		GameObject bottle = Place(Generator.Bottles[0]);
		Frames(2);
		Assert.DoesNotContain(bottle, Engine.Objects());
		Assert.Equal("1", Text("Bottles"));
		// Each pair is a bottle index and the world mode it should leave: heaven gives 1, hell -1
		// and earth 0, matching mode + 1 as the index into the hell, earth, sky platform arrays.
		foreach ((int index, float mode) in new[] { (2, 1f), (3, -1f), (4, 0f) }) {
			Place(Generator.Bottles[index]);
			Engine.Frame();
			Assert.Equal(mode, Follow.mode);
		}
		// World bottles are not counted: the label still reads 1.
		Engine.Frame();
		Assert.Equal("1", Text("Bottles"));
	}

	[Fact]
	public void Balalaika_SpeedsUpForFiveSeconds_SecondOfTheRunUnlocks() {
		Load("GameScene");
		// Hover holds the runner at y 20, above every box, so only the placed powerup can touch
		// it.
		Hover(1);
		Place(Generator.Powerups[0]);
		Hover(1);
		Assert.Equal(7.5f, Runner.speedLimit);
		Assert.Equal(0.1f, Runner.speedBoosting);
		// At 0.02 s a frame, the 245 frames after the pickup are about 4.9 s, still inside the
		// five-second boost. Ten more frames pass five seconds, and the limit is expected back at
		// 5.
		Hover(245);
		Assert.Equal(7.5f, Runner.speedLimit);
		Hover(10);
		Assert.Equal(5, Runner.speedLimit);
		Assert.Equal(0.002f, Runner.speedBoosting);
		Assert.False(Stored("UNIQUE_ACHIEVEMENT_1_28"));
		// A second balalaika in the same run unlocks the achievement. Stored reads the stored set,
		// so the stats must already have been stored.
		Place(Generator.Powerups[0]);
		Hover(1);
		Assert.True(Stored("UNIQUE_ACHIEVEMENT_1_28"));
	}

	[Fact]
	public void Bear_KillsRunner_SavesRun_NextCollisionLoadsResult() {
		Load("GameScene");
		Place(Generator.Bear);
		Engine.Frame();
		Assert.False(Runner.alive);
		// On death the runner is sent backward at its own top speed.
		Assert.Equal(-Runner.m_MaxSpeed, Player.GetComponent<Rigidbody2D>().velocity.x);
		Assert.True(PlayerPrefs.HasKey("meters"));
		// Within 20 frames, 0.4 s, a further collision is expected to load the result scene.
		Frames(20);
		Assert.Equal("ResultScene", Engine.scene);
	}

	[Fact]
	public void Bear_DuringADeathBottleDrink_SavesTheRunOnce() {
		Load("GameScene");
		// Index 5 is the death bottle. Eight frames into its drink a bear strikes.
		// totalDeathBottles must come out 1, so the run is saved once, not once per ending.
		Place(Generator.Bottles[5]);
		Frames(8);
		Place(Generator.Bear);
		Frames(20);
		Assert.Equal("ResultScene", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetFloat("totalDeathBottles"));
	}

	[Fact]
	public void Falls_SkyToEarth_EarthToHell_HellEndsTheRun() {
		Load("GameScene");
		// Key 1 switches to the sky, mode 1, so the first fall drops into earth.
		Engine.Frame("1");
		// The bottle marker is put far ahead so the fall's effect on it can be read: 1000 is
		// expected to become 984, 16 back.
		Generator.BottlePosition = new Vector3(1000, 0, 0);
		// y -8 lies inside the death strip, -8.5 to -7.5. After the fall the runner is expected at
		// y 0 and x just over 21, 16 past the 5 it fell at.
		Teleport(5, -8);
		Engine.Frame();
		Assert.Equal(0, Follow.mode);
		Assert.Equal(0, Player.transform.position.y);
		Assert.InRange(Player.transform.position.x, 21, 21.1f);
		Assert.Equal(984, Generator.BottlePosition.x);
		Engine.Frame();
		Teleport(30, -8);
		Engine.Frame();
		Assert.Equal(-1, Follow.mode);
		Engine.Frame();
		// From hell, mode -1, the same fall ends the run and saves it.
		Teleport(60, -8);
		Engine.Frame();
		Assert.Equal("ResultScene", Engine.scene);
		Assert.True(PlayerPrefs.HasKey("meters"));
	}

	[Fact]
	public void LevelGenerator_SpawnsEachKind_AtItsMarkerAheadOfTheRunner() {
		Load("GameScene");
		// Hovering at x i × 0.5 walks the runner to 199.5 without touching anything, so the
		// generator keeps filling the track ahead.
		for (int i = 0; i < 400; i++) {
			Teleport(i * 0.5f, 20);
			Engine.Frame();
		}
		Assert.True(Tagged("Platform").Length > 2);
		Assert.All(new[] { "small", "big", "double", "triple" }, kind => Assert.NotEmpty(Tagged(kind + "_earth")));
		Assert.Contains(Tagged("Enemy"), bear => bear.name == "Bear");
		Assert.Contains(Tagged("Enemy"), bear => bear.name == "HatBear");
		GameObject[] bottles = new[] { "Bottle", "HeavenBottle", "HellBottle", "EarthBottle", "deathbottle" }.SelectMany(Tagged).ToArray();
		Assert.True(bottles.Length > 30);
		Assert.All(bottles, bottle => Assert.True(bottle.transform.position.x > 25));
		float[] powerups = Tagged("balalaika").Concat(Tagged("matreshka")).Select(p => p.transform.position.x).OrderBy(x => x).ToArray();
		// Powerups come one every 25 from x 5: 5, 30, … 180. That is eight of them, balalaikas and
		// matreshkas together.
		Assert.Equal(Enumerable.Range(0, 8).Select(i => 5f + 25 * i), powerups);

		// In the sky, walking on to 219.5 is expected to spawn no new bears, and big sky platforms
		// at the floor height -0.7851 to lie ahead.
		Engine.Frame("1");
		int bears = Tagged("Enemy").Length;
		for (int i = 400; i < 440; i++) {
			Teleport(i * 0.5f, 20);
			Engine.Frame();
		}
		Assert.Equal(bears, Tagged("Enemy").Length);
		Assert.Contains(Tagged("big_sky"), platform => platform.transform.position.x > 215 && platform.transform.position.y == -0.7851f);
	}

	[Fact]
	public void Camera_LeadsRunner_KeysSwitchWorlds_BoostAndBrake() {
		Load("GameScene");
		Frames(5);
		float x = Player.transform.position.x;
		// The camera keeps its 1.25 lead in x over the runner and y 0.25.
		Engine.Frame("1");
		Transform cam = GameObject.Find("Main Camera").transform;
		Assert.Equal(x + 1.25f, cam.position.x, 4);
		Assert.Equal(0.25f, cam.position.y);
		Assert.Equal(1, Follow.mode);
		Assert.Equal(1, Generator.mode);
		Assert.NotNull(GameObject.Find("SkyBG"));
		Assert.Null(GameObject.Find("EarthBG"));
		// Leaving earth deactivates its ground and platforms, and tagged lookups see only active
		// objects.
		Assert.Empty(Tagged("Platform"));
		Assert.Empty(Tagged("small_earth").Concat(Tagged("big_earth")));
		float[] floor = Tagged("big_sky").Where(p => p.transform.position.y == -0.7851f).Select(p => p.transform.position.x - x).ToArray();
		// The sky floor is four big platforms 2.5 apart from the runner's x. Each is 3 wide, so
		// neighbours overlap by 0.5. The ground marker moves to x + 2.5.
		Assert.Equal(new[] { 0, 2.5f, 5, 7.5f }, floor);
		Assert.Equal(x + 2.5f, Generator.GroundPosition.x, 4);

		// z raises the limit to 20. x brakes back to 5 and also clamps m_MaxSpeed to 5.
		Engine.Frame("z");
		Assert.Equal(20, Runner.speedLimit);
		Assert.Equal(0.1f, Runner.speedBoosting);
		Engine.Frame("x");
		Assert.Equal(5, Runner.speedLimit);
		Assert.Equal(0.002f, Runner.speedBoosting);
		Assert.Equal(5, Runner.m_MaxSpeed);
	}

	[Theory]
	[InlineData("Resume", "GameScene")]
	[InlineData("Restart", "GameScene")]
	[InlineData("Menu", "MenuScene")]
	public void Pause_EscapeLiftsCameraAndStopsTime_ButtonsLeaveTimeAtOne(string button, string scene) {
		Load("GameScene");
		Transform cam = GameObject.Find("Main Camera").transform;
		// Escape is expected to lift the camera to y 50 and set timeScale to 0. Engine.Frame then
		// skips FixedUpdate, physics and timers, so the runner's x holds over five frames.
		Engine.Frame("escape");
		Assert.Equal(50, cam.position.y);
		Assert.Equal(0, Time.timeScale);
		float x = Player.transform.position.x;
		Frames(5);
		Assert.Equal(x, Player.transform.position.x);
		Assert.Equal(50, cam.position.y);
		Engine.Frame("escape");
		Assert.Equal(1, Time.timeScale);

		GameObject player = Player;
		// Pause again and leave through a button. Only Resume keeps the same Player object, since
		// the others load a scene. Every button must leave timeScale at 1.
		Engine.Frame("escape");
		Click(button);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(scene, Engine.scene);
		Assert.Equal(button == "Resume", Engine.Objects().Contains(player));
	}

	[Fact]
	public void EndOfRun_SavesRunRecordsTotals_UnlocksAchievements() {
		Load("MenuScene");
		// 990 plus this run's 25 m gives the expected 1015 totalMeters.
		PlayerPrefs.SetFloat("playsTotal", 4);
		PlayerPrefs.SetFloat("totalMeters", 990);
		Load("GameScene");
		// x 25.5 on the ground's surface counts as 25 m.
		Teleport(25.5f, -0.5f);
		Frames(2);
		Assert.True(Stored("UNIQUE_ACHIEVEMENT_1_0"));
		for (int i = 0; i < 5; i++) {
			// Five plain bottles, one a frame, give 5 coins.
			Place(Generator.Bottles[0]);
			Engine.Frame();
		}
		Engine.Frame();
		Assert.True(Stored("UNIQUE_ACHIEVEMENT_1_2"));
		Place(Generator.Bear);
		Engine.Frame();
		Assert.Equal(25, PlayerPrefs.GetFloat("meters"));
		Assert.Equal(5, PlayerPrefs.GetFloat("coins"));
		Assert.Equal(25, PlayerPrefs.GetFloat("maxMeters"));
		Assert.Equal(5, PlayerPrefs.GetFloat("maxCoins"));
		Assert.Equal(1015, PlayerPrefs.GetFloat("totalMeters"));
		Assert.Equal(5, PlayerPrefs.GetFloat("totalCoins"));
		Assert.True(Stored("UNIQUE_ACHIEVEMENT_1_4"));
		Assert.True(Stored("UNIQUE_ACHIEVEMENT_1_10"));
	}

	[Theory]
	[InlineData("english", "You reached 12 meters and collected 3 bottles", "Your record is 40 meters and 21 bottles")]
	[InlineData("russian", "Вы пробежали 12м и собрали 3 бутылки", "Ваш рекорд был когда вы пробежали 40м и собрали 21 бутылку")]
	public void Result_ShowsRunAndRecord(string language, string score, string record) {
		Language(language);
		// The result texts are built only from these four keys, in the chosen language.
		PlayerPrefs.SetFloat("meters", 12);
		PlayerPrefs.SetFloat("coins", 3);
		PlayerPrefs.SetFloat("maxMeters", 40);
		PlayerPrefs.SetFloat("maxCoins", 21);
		Load("ResultScene");
		Assert.Equal(score, Text("Score"));
		Assert.Equal(record, Text("Record"));
	}

	[Theory]
	[InlineData("Restart", "GameScene")]
	[InlineData("Retry", "GameScene")]
	[InlineData("Menu", "MenuScene")]
	public void ResultButtons_LoadTheirScene(string button, string scene) {
		Load("ResultScene");
		// Retry reaches GameScene through the menu script's OnRetryClick, and Menu reaches
		// MenuScene through the same script's OnClick.
		Click(button);
		Assert.Equal(scene, Engine.scene);
	}
}
