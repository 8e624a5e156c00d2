/*
 * Follows the player along X while not paused and owns the level's mode of -1, 0 or 1.
 * ChangeGameMode switches the visible background and pushes the mode into the LevelGenerator on
 * the same object; after Start it also swaps already spawned ground and platforms for the new
 * mode's prefabs. Old objects are found by tag, so prefab tags must match the ones searched here.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

namespace stuff {
	public class Camera2DFollow : MonoBehaviour {
		public Transform target;
		public GameObject player;
		public float mode;
		public GameObject EarthBG; //mode = 0
		public GameObject SkyBG; //mode = 1
		public GameObject HellBG; //mode = -1
		public GameObject UICamera;
		/// <summary>
		/// Stays false during Start's first ChangeGameMode call, so the initial mode is set without
		/// replacing anything.
		/// </summary>
		public bool initialized;

		private float m_OffsetZ;
		private Vector3 m_NewPosition;
		private Blur UICamBlur;

		private LevelGenerator generator;
		private GameObject[] UPbufOne;
		private GameObject[] UPbufTwo;
		private GameObject[] UPbufThree;
		private GameObject[] UPbufFour;
		private Vector3 playerPosition;
		private Vector3 spawnPosition;

		private void Start()
		{
			initialized = false;
			m_OffsetZ = transform.position.z;
			generator = gameObject.GetComponent<LevelGenerator>();
			transform.parent = null;
			UICamBlur = UICamera.GetComponent<Blur>();
			UICamBlur.enabled = false;
			ChangeGameMode(0);
			initialized = true;
		}

		// Update is called once per frame
		private void Update()
		{
			// Not moving while paused keeps PauseScript's shift to y = 50 in place.
			if (!player.GetComponent<PlatformerCharacter2D>().paused) {
				m_NewPosition = target.position;
				m_NewPosition.y = 0.25f;
				m_NewPosition.x += 1.25f;
				m_NewPosition.z = m_OffsetZ;
				transform.position = m_NewPosition;
			}
		}

		public void ChangeGameMode(float modeFloat) {
			if (initialized) {
				UpdateGround(this.mode, modeFloat);
				UpdatePlatforms(this.mode, modeFloat);
			}
			// Set only after the updates above, because they need the old mode to know what to
			// remove.
			this.mode = modeFloat;
			generator.mode = this.mode;
			if (this.mode == -1) {
				EarthBG.SetActive(false);
				SkyBG.SetActive(false);
				HellBG.SetActive(true);
			}
			else if (this.mode == 0) {
				EarthBG.SetActive(true);
				SkyBG.SetActive(false);
				HellBG.SetActive(false);
			}
			else if (this.mode == 1) {
				EarthBG.SetActive(false);
				SkyBG.SetActive(true);
				HellBG.SetActive(false);
			}
		}

		/// <summary>
		/// Finds every platform of the old mode's four shapes by tag and rebuilds each in place
		/// from the new mode's prefab; for example, leaving sky (1) for hell (-1) turns each sky
		/// platform into entry 0 of the matching array.
		/// </summary>
		private void UpdatePlatforms(float oldMode, float newMode) {
			if (oldMode == -1) { //from hell
				UPbufOne = GameObject.FindGameObjectsWithTag("small_hell");
				UPbufTwo = GameObject.FindGameObjectsWithTag("big_hell");
				UPbufThree = GameObject.FindGameObjectsWithTag("double_hell");
				UPbufFour = GameObject.FindGameObjectsWithTag("triple_hell");
			}
			else if (oldMode == 0) { //from Earth
				UPbufOne = GameObject.FindGameObjectsWithTag("small_earth");
				UPbufTwo = GameObject.FindGameObjectsWithTag("big_earth");
				UPbufThree = GameObject.FindGameObjectsWithTag("double_earth");
				UPbufFour = GameObject.FindGameObjectsWithTag("triple_earth");
			}
			else if (oldMode == 1) { //from sky
				UPbufOne = GameObject.FindGameObjectsWithTag("small_sky");
				UPbufTwo = GameObject.FindGameObjectsWithTag("big_sky");
				UPbufThree = GameObject.FindGameObjectsWithTag("double_sky");
				UPbufFour = GameObject.FindGameObjectsWithTag("triple_sky");
			}

			ReplaceArray(UPbufOne, generator.SmallPlatforms[(int)newMode + 1], true);
			ReplaceArray(UPbufTwo, generator.BigPlatforms[(int)newMode + 1], true);
			ReplaceArray(UPbufThree, generator.DoublePlatforms[(int)newMode + 1], true);
			ReplaceArray(UPbufFour, generator.TriplePlatforms[(int)newMode + 1], true);

			// Cleared after use, so an old mode outside -1, 0 and 1 finds nothing left over to
			// replace.
			UPbufOne = new GameObject[0];
			UPbufTwo = new GameObject[0];
			UPbufThree = new GameObject[0];
			UPbufFour = new GameObject[0];
		}

		/// <summary>
		/// Destroys every source object; with replace true it first spawns replaceObject at the
		/// same position and rotation, and otherwise replaceObject is ignored.
		/// </summary>
		private void ReplaceArray(GameObject[] sourceObjects, GameObject replaceObject, bool replace) {
			foreach(GameObject sourceObject in sourceObjects) {
				if (replace) {
					Instantiate(replaceObject, sourceObject.GetComponent<Transform>().position, sourceObject.GetComponent<Transform>().rotation);
				}
				Destroy(sourceObject);
			}
		}

		private void UpdateGround(float oldMode, float newMode) {
			playerPosition = generator.PlayerTransform.position;
			// Leaving Earth removes the "Platform"-tagged ground and lays four big platforms 2.5
			// apart from the player's X, then sets GroundPosition so LevelGenerator continues the
			// row; for example, a player at 40 gets platforms from 40 to 47.5 and a next trigger
			// at 42.5.
			if (oldMode == 0 && newMode != 0) { //from Earth
				UPbufOne = GameObject.FindGameObjectsWithTag("Platform");
				ReplaceArray(UPbufOne, EarthBG, false);
				spawnPosition = new Vector3(playerPosition.x, -0.7851f, 0);
				Instantiate(generator.BigPlatforms[(int)newMode + 1], spawnPosition + new Vector3(0, 0, 0), Quaternion.identity);
				Instantiate(generator.BigPlatforms[(int)newMode + 1], spawnPosition + new Vector3(2.5f, 0, 0), Quaternion.identity);
				Instantiate(generator.BigPlatforms[(int)newMode + 1], spawnPosition + new Vector3(5, 0, 0), Quaternion.identity);
				Instantiate(generator.BigPlatforms[(int)newMode + 1], spawnPosition + new Vector3(7.5f, 0, 0), Quaternion.identity);
				generator.GroundPosition = spawnPosition + new Vector3(2.5f, 0, 0);
				UPbufOne = new GameObject[0];
				spawnPosition = new Vector3(0,0,0);
			}
			else if (oldMode != 0 && newMode == 0) { //to Earth
				spawnPosition = new Vector3(playerPosition.x, 0, 10);
				UPbufOne = GameObject.FindGameObjectsWithTag("big_hell");
				UPbufTwo = GameObject.FindGameObjectsWithTag("big_sky");
				ReplaceArray(UPbufOne, EarthBG, false);
				ReplaceArray(UPbufTwo, EarthBG, false);
				Instantiate(generator.Grounds[0], spawnPosition + new Vector3(0, 0, 0), Quaternion.identity);
				Instantiate(generator.Grounds[0], spawnPosition + new Vector3(15, 0, 0), Quaternion.identity);
				generator.GroundPosition = spawnPosition + new Vector3(0, 0, 0);
				UPbufOne = new GameObject[0];
				UPbufTwo = new GameObject[0];
				spawnPosition = new Vector3(0, 0, 0);

			}
			playerPosition = new Vector3(0, 0, 0);
		}
	}
}
