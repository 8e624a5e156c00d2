/*
 * Runs the player character of an auto-running platformer: Move, called each frame by
 * Platformer2DUserControl, ramps horizontal speed toward speedLimit and handles a ground jump plus
 * one weaker air jump. FixedUpdate refreshes the ground check, the run or drink animation, the
 * meter and bottle labels, and the drink timer. Collisions and triggers kill the player, collect
 * bottles and pickups, switch the camera mode through Camera2DFollow or shift LevelGenerator
 * positions. SaveData folds the run's counts into PlayerPrefs totals and unlocks Steamworks
 * achievements from them. The alive flag gates most of this, and speedLimit and speedBoosting are
 * also written from outside.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
namespace stuff
{
	public class PlatformerCharacter2D : MonoBehaviour
	{
		[SerializeField] public GameObject bottlePrefab;
		public float m_MaxSpeed = 1f;    
		[SerializeField] public float m_JumpForce = 400f;                 
		[SerializeField] public bool m_AirControl;
		[SerializeField] public LayerMask m_WhatIsGround;
		public Transform metersElement;
		public Transform bottlesElement;
		public Transform UICamera;
		public Transform MainCamera;
		/// <summary>
		/// Only Awake sets this true; other scripts read it, and once false it stops movement,
		/// ground checks and pickups.
		/// </summary>
		public bool alive;
		public bool paused;
		private bool platformHit;
		private bool drink;
		private bool escape;
		/// <summary>
		/// Set by a death bottle and acted on only when the drink timer expires.
		/// </summary>
		private bool dieAfterDrink;
		/// <summary>
		/// Armed by a ground jump and spent by one air jump.
		/// </summary>
		private bool availForSJ;

		/// <summary>
		/// Cap for m_MaxSpeed; Awake and StopSpeedups set it to 5 and speedBoosting to 0.002.
		/// </summary>
		public float speedLimit;
		public float speedBoosting;

		private const float k_GroundedRadius = .2f;
		private const float k_CeilingRadius = .01f;
		private bool m_Grounded;
		private float bottles;
		private float meters;
		private Transform m_GroundCheck;

		private float drinkCounter=0;
		private float balalaikaCounter;
		private float matreshkaCounter;
		private float skyBottlesCounter;
		private float hellBottlesCounter;
		private float deathBottlesCounter;
		private Animator m_Anim;
		private Rigidbody2D m_Rigidbody2D;
		private Vector3 bottleVector;
		private GameObject tempBottle;
		private Vector3 UIVector;
		private Camera2DFollow cameraScript;
		private CameraMotionBlur cameraBlur;
		private LevelGenerator LG;

		private void Awake()
		{
			// Setting up references.
			m_GroundCheck = transform.Find("GroundCheck");
			m_Anim = GetComponent<Animator>();
			m_Rigidbody2D = GetComponent<Rigidbody2D>();

			// Awake dereferences MainCamera and UICamera, so both must be assigned and carry these
			// components.
			cameraScript = MainCamera.GetComponent<Camera2DFollow> ();
			cameraBlur = UICamera.GetComponent<CameraMotionBlur> ();
			LG = MainCamera.GetComponent<LevelGenerator> ();

			cameraBlur.enabled = false;

			alive = true;
			paused = false;
			bottles = 0;
			meters = 0;
			drinkCounter = 0;
			platformHit = false;
			drink = false;
			speedLimit = 5;
			speedBoosting = 0.002f;
			availForSJ = false;
			balalaikaCounter = 0;
			matreshkaCounter = 0;
			deathBottlesCounter = 0;
			hellBottlesCounter = 0;
			skyBottlesCounter = 0;

			// GetFloat gives 0 for a missing key, so the first run stores 1.
			PlayerPrefs.SetFloat ("playsTotal", PlayerPrefs.GetFloat ("playsTotal") + 1);
		}
			

		private void Update(){
			
			// Any upward speed above 7.5 is set to 8, so 9 becomes 8 and 7.6 also becomes 8.
			if (m_Rigidbody2D.velocity.y > 7.5) {
				m_Rigidbody2D.velocity = new Vector2 (m_Rigidbody2D.velocity.x, 8);
			}
			// meters is floored, so it holds exactly 25 for the whole stretch 25 <= x < 26 and the
			// unlock call repeats on each of those frames; the bottle checks repeat likewise while
			// the count holds.
			if (meters == 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_0");
			}
			if (meters == 100) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_1");
			}
			if (bottles == 5) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_2");
			}
			if (bottles == 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_3");
			}
		}

		private void FixedUpdate()
		{
			if (alive) {
				// Grounded means some collider on m_WhatIsGround other than this object lies
				// within 0.2 units of the GroundCheck child.
				m_Grounded = false;
				Collider2D[] colliders = Physics2D.OverlapCircleAll (m_GroundCheck.position, k_GroundedRadius, m_WhatIsGround);
				for (int i = 0; i < colliders.Length; i++) {
					if (colliders [i].gameObject != gameObject) {
						m_Grounded = true;
					}
				}

				if (m_Grounded && !drink) {
					// Animator state names are the stored skin name plus a suffix: _r running, _d
					// drinking, _j and _jd jumping; nothing is played here while airborne.
					m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_r");
				} else if (m_Grounded && drink) {
					m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_d");
				}

				// With meters 42 and bottles 3 the labels read "42 m" and "3".
				metersElement.GetComponent<Text> ().text = "" + meters + " m";
				bottlesElement.GetComponent<Text> ().text = "" + bottles + "";
			}

			// A drink lasts 11 physics steps: 10 increments, then the step that ends it. A bottle
			// picked up mid-drink does not restart the count. A death bottle only ends the run
			// once the drink ends, unless a bear has ended it already.
			if (drink) {
				if (drinkCounter < 10) {
					drinkCounter += 1;
				} else {
					drink = false;
					drinkCounter = 0;
					if (dieAfterDrink && alive) {
						SaveData ();
						SceneManager.LoadScene ("ResultScene");
					}
				}
			}
			Debug.Log (m_Rigidbody2D.velocity);
		}


		public void Move(float move, bool crouch, bool jump)
		{
			if (alive) {
				// Each call adds speedBoosting while at or below the cap and snaps back once over
				// it: from 1 at 0.002 per call it takes 2000 calls to reach 5, and 5.002 is pulled
				// back to 5 on the next call.
				if (m_MaxSpeed <= speedLimit) {
					m_MaxSpeed += speedBoosting;
				} else {
					m_MaxSpeed = speedLimit;
				}

				//only control the player if grounded or airControl is turned on

					
				// If the player should jump...
				meters = Mathf.Floor(m_Rigidbody2D.position.x);
				// Only the horizontal velocity is replaced; vertical velocity from jumps and
				// gravity is kept.
				if (m_Grounded || m_AirControl) {

					// Move the character
					m_Rigidbody2D.velocity = new Vector2 (m_MaxSpeed, m_Rigidbody2D.velocity.y);

				}
				if (m_Grounded && jump.Equals(true)) {
					// Add a vertical force to the player.
					m_Grounded = false;

					if (drink) {
						m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_jd");
					} else {
						m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_j");
					}

					// Default force 400 upward; each ground jump also advances the jump-count
					// achievement.
					m_Rigidbody2D.AddForce (new Vector2 (0f, m_JumpForce));
					UnlockAchievement ();

					availForSJ = true;
				} else {
					if (availForSJ) {
						if (jump) {
							if (drink) {
								m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_jd");
							} else {
								m_Anim.Play (PlayerPrefs.GetString ("currentSkin") + "_j");
							}

							// The air jump adds a quarter of the jump force, 100 with the default
							// 400, and disarms until the next ground jump.
							m_Rigidbody2D.AddForce (new Vector2 (0, m_JumpForce * (1f / 4)));
							availForSJ = false;
						}
					}
				}
			}
		}

		void OnCollisionEnter2D(Collision2D coll)
		{
			if (alive) {
				if (coll.gameObject.tag == "Enemy") {
					// The scene is not changed here: animation freezes, the player is thrown back
					// and up at the current speed and the run is saved; a later collision while
					// dead loads ResultScene.
					alive = false;
					Debug.Log ("died");
					m_Anim.speed = 0;
					m_Rigidbody2D.velocity = new Vector2 (-m_MaxSpeed, m_MaxSpeed);
					SaveData ();
				} else if (coll.gameObject.tag == "Bottle") {
					Destroy (coll.gameObject);
					bottles += 1;
					drink = true;
				
					// Blur turns on at the 20th bottle; from 21 to 100 its cap is bottles / 10, so
					// 35 bottles give 3.5, and past 100 it stays at 10.
					if (bottles == 20) {
						cameraBlur.enabled = true;
					} else if (bottles > 20 && bottles <= 100) {
						cameraBlur.maxVelocity = bottles / 10;
					}
				} else if (coll.gameObject.tag == "HeavenBottle") {
					Destroy (coll.gameObject);
					drink = true;
					// Heaven, hell and earth bottles set camera modes 1, -1 and 0; only heaven and
					// hell are counted for saving.
					cameraScript.ChangeGameMode (1);
					skyBottlesCounter += 1;

				} else if (coll.gameObject.tag == "HellBottle") {
					Destroy (coll.gameObject);
					drink = true;
					cameraScript.ChangeGameMode (-1);
					hellBottlesCounter += 1;
				} else if (coll.gameObject.tag == "EarthBottle") {
					Destroy (coll.gameObject);
					drink = true;
					cameraScript.ChangeGameMode (0);
				} else if (coll.gameObject.tag == "deathbottle") {
					Destroy (coll.gameObject);
					drink = true;
					dieAfterDrink = true;
					deathBottlesCounter += 1;
				} else if (coll.gameObject.tag == "balalaika") {
					Destroy (coll.gameObject);
					balalaikaCounter += 1;
					// Each pickup schedules its own StopSpeedups five seconds later, and balalaika
					// and matreshka share it, so an earlier timer can end a later pickup's effect.
					speedLimit = 7.5f;
					speedBoosting = 0.1f;
					Invoke ("StopSpeedups", 5.0f);

					if (balalaikaCounter == 2) {
						UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_28");
					}
				} else if (coll.gameObject.tag == "matreshka") {
					Destroy (coll.gameObject);
					matreshkaCounter += 1;
					// Only the cap drops; the current step stays, and a speed above 4 is clamped
					// on the next Move call.
					speedLimit = 4;
					Invoke ("StopSpeedups", 5.0f);

					if (matreshkaCounter == 2) {
						UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_30");

					}
				} 
			} else {
				// Once dead, a collision loads ResultScene while platformHit is false, and Awake
				// sets it false.
				if (!platformHit) {
					SceneManager.LoadScene ("ResultScene");
				}
			}
		}
		/// <summary>
		/// Restores the Awake defaults, also overwriting values set by the z or x keys.
		/// </summary>
		void StopSpeedups() {
			speedLimit = 5;
			speedBoosting = 0.002f;
		}
		private void OnTriggerEnter2D(Collider2D coll)
		{

			if (alive) {
				if (coll.gameObject.tag == "death") {
					// Falling into a death trigger moves the player 16 units ahead at y = 0 and
					// shifts the LevelGenerator positions 16 units back; from x = 100 in mode 1
					// the player lands at (116, 0) in mode 0, from mode 0 goes to mode -1, and in
					// mode -1 the run is saved and ends.
					Vector3 respawnVector = GetComponent<Transform> ().position;
					respawnVector.y = 0;
					respawnVector.x = respawnVector.x + 16;
					LG.PlatformPosition += new Vector3 (-16, 0, 0);
					LG.GroundPosition += new Vector3 (-16, 0, 0);
					LG.PlayerPosition += new Vector3 (-16, 0, 0);
					LG.BottlePosition += new Vector3 (-16, 0, 0);
					LG.BearPosition += new Vector3 (-16, 0, 0);
					if (cameraScript.mode == 1) {
						GetComponent<Transform> ().position = respawnVector;
						cameraScript.ChangeGameMode (0);
					} else if (cameraScript.mode == 0) {
						GetComponent<Transform> ().position = respawnVector;
						cameraScript.ChangeGameMode (-1);
					} else if (cameraScript.mode == -1) {
						SaveData ();
						SceneManager.LoadScene ("ResultScene");
					}
				}
			}
		}
		/// <summary>
		/// A jump counter that wraps at 32: from ach_gl 0 and ach_loc 31 the next jump stores
		/// ach_loc 0 and ach_gl 1 and sets NEW_ACHIEVEMENT_1_0.
		/// </summary>
		private void UnlockAchievement(){
			PlayerPrefs.SetFloat ("ach_loc", PlayerPrefs.GetFloat ("ach_loc") + 1);
			if (PlayerPrefs.GetFloat ("ach_loc") == 32) {
				PlayerPrefs.SetFloat ("ach_loc", 0);
				PlayerPrefs.SetFloat ("ach_gl", PlayerPrefs.GetFloat ("ach_gl") + 1);
			}
			Steamworks.SteamUserStats.SetAchievement ("NEW_ACHIEVEMENT_" 
				+ PlayerPrefs.GetFloat ("ach_gl") + "_" 
				+ PlayerPrefs.GetFloat ("ach_loc"));
			Steamworks.SteamUserStats.StoreStats ();
		}
		private void UnlockSpecialAchievement(string achievement){
			Steamworks.SteamUserStats.SetAchievement (achievement);
			Steamworks.SteamUserStats.StoreStats ();
		}

		/// <summary>
		/// Stores this run's meters and bottles, raises the stored maxima if beaten, then adds the
		/// run's counts to the lifetime totals before testing them.
		/// </summary>
		void SaveData() {
			PlayerPrefs.SetFloat ("meters", meters);
			PlayerPrefs.SetFloat ("coins", bottles);
			if (meters > PlayerPrefs.GetFloat ("maxMeters")) {
				PlayerPrefs.SetFloat ("maxMeters", meters);
			}
			if (bottles > PlayerPrefs.GetFloat ("maxCoins")) {
				PlayerPrefs.SetFloat ("maxCoins", bottles);
			}
			PlayerPrefs.SetFloat ("totalBalalaikas", 
				PlayerPrefs.GetFloat ("totalBalalaikas") + balalaikaCounter);
			PlayerPrefs.SetFloat ("totalMatreshkas", 
				PlayerPrefs.GetFloat ("totalMatreshkas") + matreshkaCounter);
			PlayerPrefs.SetFloat ("totalSkyBottles", 
				PlayerPrefs.GetFloat ("totalSkyBottles") + skyBottlesCounter);
			PlayerPrefs.SetFloat ("totalHellBottles", 
				PlayerPrefs.GetFloat ("totalHellBottles") + hellBottlesCounter);
			PlayerPrefs.SetFloat ("totalDeathBottles", 
				PlayerPrefs.GetFloat ("totalDeathBottles") + deathBottlesCounter);
			// Tests use lifetime totals, so once a threshold is met the same unlock is requested
			// again on every later save.
			if (PlayerPrefs.GetFloat ("totalBalalaikas") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_29");
			}
			if (PlayerPrefs.GetFloat ("totalMatreshkas") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_31");
			}
			PlayerPrefs.SetFloat ("totalCoins", PlayerPrefs.GetFloat ("totalCoins") + bottles);
			PlayerPrefs.SetFloat ("totalMeters", PlayerPrefs.GetFloat ("totalMeters") + meters);
			if(PlayerPrefs.GetFloat("totalMeters") >= 1000){
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_4");
			}
			if(PlayerPrefs.GetFloat("totalMeters") >= 5000){
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_5");
			}
			if(PlayerPrefs.GetFloat("totalMeters") >= 10000){
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_6");
			}
			if (PlayerPrefs.GetFloat ("totalCoins") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_7");
			}
			if (PlayerPrefs.GetFloat ("totalCoins") >= 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_8");
			}
			if (PlayerPrefs.GetFloat ("totalCoins") >= 50) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_9");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 5) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_10");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_11");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_12");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 50) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_13");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 75) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_14");
			}
			if (PlayerPrefs.GetFloat ("playsTotal") >= 100) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_15");
			}
			if (PlayerPrefs.GetFloat ("totalSkyBottles") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_16");
			}
			if (PlayerPrefs.GetFloat ("totalSkyBottles") >= 15) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_17");
			}
			if (PlayerPrefs.GetFloat ("totalSkyBottles") >= 20) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_18");
			}
			if (PlayerPrefs.GetFloat ("totalSkyBottles") >= 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_19");
			}
			if (PlayerPrefs.GetFloat ("totalHellBottles") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_20");
			}
			if (PlayerPrefs.GetFloat ("totalHellBottles") >= 15) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_21");
			}
			if (PlayerPrefs.GetFloat ("totalHellBottles") >= 20) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_22");
			}
			if (PlayerPrefs.GetFloat ("totalHellBottles") >= 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_23");
			}
			if (PlayerPrefs.GetFloat ("totalDeathBottles") >= 10) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_24");
			}
			if (PlayerPrefs.GetFloat ("totalDeathBottles") >= 15) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_25");
			}
			if (PlayerPrefs.GetFloat ("totalDeathBottles") >= 20) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_26");
			}
			if (PlayerPrefs.GetFloat ("totalDeathBottles") >= 25) {
				UnlockSpecialAchievement ("UNIQUE_ACHIEVEMENT_1_27");
			}
		}
	}
}
