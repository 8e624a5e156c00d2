/*
 * Escape toggles pause. Pausing moves the camera to y = 50, sets the player's paused flag and
 * stops time; PauseExit, also called from the pause menu, puts the camera back at y = 0, clears
 * the flag and restores time scale 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using stuff;

public class PauseScript : MonoBehaviour
{
	public Transform player;
	public Transform cam;
	
	private Vector3 position;
	
	private PlatformerCharacter2D script;
	
	void Start ()
	{
		script = player.GetComponent<PlatformerCharacter2D>();
	}
	
	void Update ()
	{
		if (Input.GetKeyUp("escape"))
		{
			Debug.Log("escape pressed");
			if (!script.paused)
			{
				position = cam.GetComponent<Transform>().position;
				position.y = 50;
				cam.GetComponent<Transform>().position = position;
				script.paused = true;
				Time.timeScale = 0;
			}
			else if (script.paused)
			{
				PauseExit();
			}
		}
	}

	public void PauseExit() {
		position = cam.GetComponent<Transform>().position;
		position.y = 0;
		cam.GetComponent<Transform>().position = position;
		script.paused = false;
		Time.timeScale = 1;
	}
}
