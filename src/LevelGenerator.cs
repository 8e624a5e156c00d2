/*
 * Spawns the endless level ahead of the player: ground or big platforms, extra platforms, bears,
 * bottles and powerups. Each kind has a trigger X position; once the player passes it, a prefab is
 * placed a fixed or speed-based distance ahead and the trigger moves forward. Prefab arrays are
 * indexed by (int)mode + 1, so mode -1, 0 and 1 pick entries 0, 1 and 2.
 * Camera2DFollow.ChangeGameMode writes the mode and moves GroundPosition when the mode changes.
 */
using UnityEngine;
using stuff;

public class LevelGenerator : MonoBehaviour {
	public GameObject player;
	public GameObject[] BigPlatforms;
	public GameObject[] SmallPlatforms;
	public GameObject[] DoublePlatforms;
	public GameObject[] TriplePlatforms;
	public GameObject[] Grounds;
	public GameObject[] Bottles;
	public GameObject[] Powerups;
	public GameObject Bear;
	public GameObject HatBear;
	public GameObject Camera;
	public float mode;

	private GameObject BufGO;
	private GameObject BufGGO;
	private Vector3 BufV;
	private Vector3 BufGV;

	public Vector3 PlatformPosition;
	public Vector3 GroundPosition;
	public Vector3 PlayerPosition;
	public Vector3 BottlePosition;
	public Vector3 BearPosition;
	public Vector3 PowerupPosition;
	private PlatformerCharacter2D PlayerScript;
	public Transform PlayerTransform;
	private Camera2DFollow CameraScript;

	private float number;
	private float enableBear;
	private float bearNumber;

	// Use this for initialization
	void Start () {
		PlayerTransform = player.GetComponent<Transform>();
		PlayerScript = player.GetComponent<PlatformerCharacter2D>();
		// All triggers start at the player's start position, so the first frames spawn ground, a
		// platform, a powerup and, in mode 0 on a successful roll, a bear; bottles still wait
		// until x reaches 25.
		PlatformPosition = PlayerTransform.position;
		GroundPosition = PlatformPosition;
		BottlePosition = GroundPosition;
		BearPosition = BottlePosition;
		PowerupPosition = BearPosition;
		CameraScript = Camera.GetComponent<Camera2DFollow>();
		number = 0;
		changeMode();
	}

	void FixedUpdate() {
		PlayerPosition = PlayerTransform.position;
		// Mode 0 lays ground pieces 16 ahead at z = 10 and re-arms 15 ahead; for example, a player
		// at x = 10 gets ground at 26, and the next piece comes at x = 25.
		if (GroundPosition.x <= PlayerPosition.x && mode == 0) {			
			BufGGO = Instantiate(Grounds[0]);
			BufGV = BufGGO.GetComponent<Transform>().position;
			BufGV.x = PlayerPosition.x + 16;
			BufGV.y = 0f;
			BufGV.z = 10;
			BufGGO.GetComponent<Transform>().position = BufGV;
			GroundPosition = PlayerPosition + new Vector3(15, 0, 0);
		}
		else if (GroundPosition.x <= PlayerPosition.x) {			
			// Other modes use big platforms at y = -0.7851 instead, 8 ahead, re-armed every 2.5
			// units.
			BufGGO = Instantiate(BigPlatforms[(int)mode + 1]);
			BufGV = BufGGO.GetComponent<Transform>().position;
			BufGV.x = PlayerPosition.x + 8;
			BufGV.y = -0.7851f;
			BufGGO.GetComponent<Transform>().position = BufGV;
			GroundPosition = PlayerPosition + new Vector3(2.5f, 0, 0);
		};
	}

	// Update is called once per frame
	void Update () {
		if (PlayerPosition.x >= PlatformPosition.x) {
			// With int arguments the upper bound is excluded, so number is 0, 1, 2 or 3.
			number = Random.Range(0, 4);
			if (number == 0) {
				BufGO = Instantiate(SmallPlatforms[(int)mode + 1]);
			}
			else if (number == 1) {
				BufGO = Instantiate(BigPlatforms[(int)mode + 1]);
			}
			else if (number == 2) {
				BufGO = Instantiate(DoublePlatforms[(int)mode + 1]);
			}
			else if (number == 3) {
				BufGO = Instantiate(TriplePlatforms[(int)mode + 1]);
			}
			BufV = BufGO.GetComponent<Transform>().position;
			// Placed one unit beyond the player's max speed, with the next trigger 2 to 4 times
			// that speed ahead; for example, speed 10 at x = 0 places a platform at 11 and re-arms
			// between 20 and 40.
			BufV.x = PlayerPosition.x + PlayerScript.m_MaxSpeed + 1;
			BufV.y = 0f;
			BufGO.GetComponent<Transform>().position = BufV;
			PlatformPosition = new Vector3(PlayerPosition.x + PlayerScript.m_MaxSpeed * Random.Range(2f, 4f), 0, 0);
		}

		if (BearPosition.x <= PlayerPosition.x) {
			enableBear = Random.Range(0, 4);
			// A bear spawns only in mode 0 and when the roll is not 3; otherwise BearPosition
			// stays put, so the check repeats every frame until a roll succeeds.
			if (enableBear != 3 && mode == 0) {
				bearNumber = Random.Range(0, 2);
				if (bearNumber == 0)
					BufGO = Instantiate(Bear);
				else BufGO = Instantiate(HatBear);
				BufV = BufGO.GetComponent<Transform>().position;
				BufV.x = PlayerPosition.x + PlayerScript.m_MaxSpeed * 2;
				BufV.y = -0.4f;
				BufGO.GetComponent<Transform>().position = BufV;
				BearPosition = PlayerPosition + new Vector3(PlayerScript.m_MaxSpeed * Random.Range(2f, 3f), 0, 0);
			}
		}

		if (BottlePosition.x <= PlayerPosition.x && PlayerPosition.x >= 25) {
			BufGO = Instantiate(Bottles[(int)Random.Range(0f, 6f)]);
			BufV = BufGO.GetComponent<Transform>().position;
			BufV.x = PlayerPosition.x + 4.2f;
			BufGO.GetComponent<Transform>().position = BufV;
			BottlePosition = PlayerPosition + new Vector3(4.2f, 0, 0);
		}

		if (PowerupPosition.x <= PlayerPosition.x) {
			BufGO = Instantiate(Powerups[(int)Random.Range(0f, 2f)]);
			BufV = BufGO.GetComponent<Transform>().position;
			BufV.x = PlayerPosition.x + 5;
			BufV.y = -0.46f;
			BufGO.GetComponent<Transform>().position = BufV;
			PowerupPosition = PlayerPosition + new Vector3(25, 0, 0);
		}
	}

	public void changeMode() {
		this.mode = CameraScript.mode;
	}
}
