/*
 * Turns player input into calls on the same object's PlatformerCharacter2D and on the assigned
 * camera. A jump press (left mouse button, up arrow or space) is read each frame and passed to
 * Move together with a zero move value. Holding 1, 2 or 3 switches the camera's game mode and
 * tells the camera's LevelGenerator to change mode. Holding z or x overwrites the character's
 * speed cap and ramp step.
 */
using UnityEngine;
namespace stuff
{
    [RequireComponent(typeof (PlatformerCharacter2D))]
    public class Platformer2DUserControl : MonoBehaviour
    {
        private PlatformerCharacter2D m_Character;
        private bool m_Jump;
		public GameObject cam;
		bool pressedUp;
		bool pressedSpace;
		bool pressedOne;
		bool pressedTwo;
		bool pressedThree;
		bool pressedBoost;
		bool pressedBrake;


        private void Awake()
        {
            m_Character = GetComponent<PlatformerCharacter2D>();
        }


        private void Update()
        {
            // Read the jump input in Update so button presses aren't missed.
			if (!m_Jump && !pressedUp && !pressedSpace && !m_Character.paused) {
				m_Jump = Input.GetMouseButtonDown (0);
				pressedUp = Input.GetKeyDown ("up");
				pressedSpace = Input.GetKeyDown ("space");

				if (!m_Jump) {
						if (pressedUp) {
								m_Jump = pressedUp;
						} else if (pressedSpace) {
								m_Jump = pressedSpace;
						}
				}
			}

			// Move is called every frame whether or not a jump was pressed, and this call is also
			// what ramps the character's speed, after which the flags are cleared for the next
			// frame.
			m_Character.Move(0, false, m_Jump );
            m_Jump = false;
			pressedUp = false;
			pressedSpace = false;

			pressedOne = Input.GetKey ("1");
			pressedTwo = Input.GetKey ("2");
			pressedThree = Input.GetKey ("3");
			pressedBoost = 	Input.GetKey ("z");
			pressedBrake = Input.GetKey ("x");

			// GetKey reports held keys, so both mode calls repeat on every frame the key stays
			// down; 1 wins over 2 and 2 over 3, giving modes 1, 0 and -1.
			if (pressedOne || pressedTwo || pressedThree) {
				if (pressedOne) {
					cam.GetComponent<Camera2DFollow> ().ChangeGameMode (1);

				} else if (pressedTwo) {
					cam.GetComponent<Camera2DFollow> ().ChangeGameMode (0);
				} else if (pressedThree) {
					cam.GetComponent<Camera2DFollow> ().ChangeGameMode (-1);
				}
				cam.GetComponent<LevelGenerator> ().changeMode ();
			}
			// z wins if both keys are held; the x values match the defaults that the character
			// restores in StopSpeedups, and x also drops the current speed straight to 5.
			if (pressedBoost) {
				m_Character.speedLimit = 20;
				m_Character.speedBoosting = 0.1f;
			} else if (pressedBrake) {
				m_Character.speedLimit = 5;
				m_Character.speedBoosting = 0.002f;
				m_Character.m_MaxSpeed = 5;
			}
        }
    }
}
