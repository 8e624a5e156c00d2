/*
 * Checks game rules end to end by loading a scene, setting PlayerPrefs or component fields,
 * placing generator objects and stepping frames through the engine. Each case then reads back
 * PlayerPrefs, component fields, tagged objects or the active scene. Cases share no state beyond
 * what each sets up before its own Load call.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

// The rules that the jobs rest on, one case a path.
public class RuleTests : GameTest {
	[Fact]
	public void Speed_RisesToTheLimit_IsClamped_LoweredLimitPullsItDown() {
		Load("GameScene");
		Runner.m_MaxSpeed = 4.999f;
		Engine.Frame();
		// One frame lifts 4.999 by 0.002 to 5.001, which passes the limit of 5 before clamping
		// takes effect.
		Assert.Equal(5.001f, Runner.m_MaxSpeed, 4);
		Engine.Frame();
		Assert.Equal(5, Runner.m_MaxSpeed);
		// After this powerup the limit drops to 4 on the next frame and the speed follows one
		// frame later.
		Place(Generator.Powerups[1]);
		Engine.Frame();
		Assert.Equal(4, Runner.speedLimit);
		Engine.Frame();
		Assert.Equal(4, Runner.m_MaxSpeed);
	}

	[Fact]
	public void DeathBottle_EndsTheRunOnlyWhenTheDrinkEnds() {
		PlayerPrefs.SetString("currentSkin", "default");
		Load("GameScene");
		Place(Generator.Bottles[5]);
		Engine.Frame();
		// Through eleven frames the run stays in the game scene, and the animator state carries
		// the skin name set above with a "_d" suffix.
		Frames(10);
		Assert.Equal("GameScene", Engine.scene);
		Assert.Equal("default_d", Player.GetComponent<Animator>().state);
		Engine.Frame();
		Assert.Equal("ResultScene", Engine.scene);
		Assert.Equal(1, PlayerPrefs.GetFloat("totalDeathBottles"));
	}

	[Fact]
	public void Blur_OnAtTwentyBottles_ThenFollowsTheCountUpToAHundred() {
		Load("GameScene");
		CameraMotionBlur blur = Find<CameraMotionBlur>("UI Camera");
		Hover(1);
		for (int bottles = 1; bottles <= 101; bottles++) {
			Place(Generator.Bottles[0]);
			Hover(1);
			// Blur stays off for counts 1 to 19 and turns on from 20.
			Assert.Equal(bottles >= 20, blur.enabled);
			if (bottles == 21) {
				// At 21 bottles the velocity is 2.1, a tenth of the count, and at 101 it stays at
				// 10.
				Assert.Equal(2.1f, blur.maxVelocity, 4);
			}
		}
		Assert.Equal(10, blur.maxVelocity, 4);
	}

	[Fact]
	public void JumpCounter_RollsOverAt32() {
		PlayerPrefs.SetFloat("ach_gl", 3);
		PlayerPrefs.SetFloat("ach_loc", 31);
		Load("GameScene");
		// A click takes the local count from 31 to 0 and raises the level from 3 to 4.
		Engine.Frame("click");
		Assert.Equal(0, PlayerPrefs.GetFloat("ach_loc"));
		Assert.Equal(4, PlayerPrefs.GetFloat("ach_gl"));
		Assert.True(Stored("NEW_ACHIEVEMENT_4_0"));
	}

	[Fact]
	public void Menu_CapsJumpLevelAt127() {
		PlayerPrefs.SetFloat("ach_gl", 128);
		PlayerPrefs.SetFloat("ach_loc", 5);
		Load("MenuScene");
		// A stored level of 128 is cut to 127 on menu load, and the local count is set to 30.
		Assert.Equal(127, PlayerPrefs.GetFloat("ach_gl"));
		Assert.Equal(30, PlayerPrefs.GetFloat("ach_loc"));
	}

	[Fact]
	public void Records_AreRaisedOnlyWhenBeaten() {
		PlayerPrefs.SetFloat("maxMeters", 1000);
		Load("GameScene");
		Place(Generator.Bottles[0]);
		Engine.Frame();
		Place(Generator.Bear);
		Engine.Frame();
		// The 1000 metre record survives a short run, while the coin record of one collected
		// bottle is written.
		Assert.Equal(1000, PlayerPrefs.GetFloat("maxMeters"));
		Assert.Equal(1, PlayerPrefs.GetFloat("maxCoins"));
	}

	[Theory]
	[InlineData(11, "бутылок")]
	[InlineData(23, "бутылки")]
	[InlineData(27, "бутылок")]
	[InlineData(30, "бутылок")]
	[InlineData(21, "бутылку")]
	public void Result_RussianBottleForm(float coins, string form) {
		Language("russian");
		PlayerPrefs.SetFloat("coins", coins);
		Load("ResultScene");
		// The form follows Russian plural rules: 21 takes бутылку, 23 takes бутылки, and 11, 27
		// and 30 take бутылок.
		Assert.Equal("Вы пробежали 0м и собрали " + coins + " " + form, Text("Score"));
	}

	[Theory]
	[InlineData(-20, 5, 20, 5)]
	[InlineData(20, 5, -20, 5)]
	[InlineData(5, -20, 5, 20)]
	[InlineData(5, 20, 5, -20)]
	[InlineData(-20, -20, 20, -20)]
	public void Parallax_WrapsOneElementAFrame(float first, float second, float firstAfter, float secondAfter) {
		Load("MenuScene");
		ParallaxMover parallax = Find<ParallaxMover>("Background");
		// Zero speed leaves wrapping as the only motion: an element at -20 jumps 40 to 20, and
		// when both sit at -20 only the first moves.
		parallax.speed = 0;
		parallax.firstElement.transform.localPosition = new Vector3(first, 0, 0);
		parallax.secondElement.transform.localPosition = new Vector3(second, 0, 0);
		Engine.Frame();
		Assert.Equal(firstAfter, parallax.firstElement.transform.localPosition.x);
		Assert.Equal(secondAfter, parallax.secondElement.transform.localPosition.x);
	}

	[Fact]
	public void Camera_ReachingEarth_ClearsBigPlatforms_LaysTwoGroundTiles() {
		Load("GameScene");
		Engine.Frame("3");
		Engine.Frame();
		float x = Player.transform.position.x;
		Engine.Frame("2");
		Assert.Empty(Tagged("big_hell"));
		// Ground is laid at the player's x with z 10, and a second tile 15 further along.
		Assert.Contains(Tagged("Platform"), ground => ground.transform.position.x == x && ground.transform.position.z == 10);
		Assert.Contains(Tagged("Platform"), ground => ground.transform.position.x == x + 15);
		Assert.NotNull(GameObject.Find("EarthBG"));
	}
}
