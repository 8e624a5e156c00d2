/*
 * Scrolls two elements sideways by a fixed step each frame and jumps either one to the opposite
 * bound once it passes leftSide or rightSide, so the pair keeps cycling between the bounds.
 * Scrolling halts while an assigned Player's PlatformerCharacter2D reports it is not alive, and
 * runs without a check when no Player is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class ParallaxMover : MonoBehaviour {
	public GameObject Player;
	public GameObject firstElement;
	public GameObject secondElement;
	public float leftSide;
	public float rightSide;
	public float speed;
	Transform firstElementTransform;
	Transform secondElementTransform;

	void Start () {
		// Start caches both transforms, so firstElement and secondElement must be assigned before
		// the scene starts.
		firstElementTransform = firstElement.GetComponent<Transform>();
		secondElementTransform = secondElement.GetComponent<Transform>();
	}
	// Update is called once per frame
	void Update () {
		// The step is added per frame and not scaled by time, so the scroll rate follows the frame
		// rate.
		if (Player != null)
		{
			if (Player.GetComponent<stuff.PlatformerCharacter2D>().alive)
			{
				firstElementTransform.localPosition += new Vector3(speed, 0, 0);
				secondElementTransform.localPosition += new Vector3(speed, 0, 0);
			}
		}
		else
		{
			firstElementTransform.localPosition += new Vector3(speed, 0, 0);
			secondElementTransform.localPosition += new Vector3(speed, 0, 0);
		}
		// The else-if chain wraps at most one element per frame, checking the first element before
		// the second; with leftSide -20, rightSide 20 and speed -0.1, an element reaching x =
		// -20.05 is placed at x = 20 with y and z kept.
		if (firstElementTransform.localPosition.x <= leftSide)
		{
			firstElementTransform.localPosition = new Vector3(rightSide, firstElementTransform.localPosition.y, firstElementTransform.localPosition.z);
		}
		else if (firstElementTransform.localPosition.x >= rightSide)
		{
			firstElementTransform.localPosition = new Vector3(leftSide, firstElementTransform.localPosition.y, firstElementTransform.localPosition.z);
		}
		else if(secondElementTransform.localPosition.x <= leftSide)
		{
			secondElementTransform.localPosition = new Vector3(rightSide, secondElementTransform.localPosition.y, secondElementTransform.localPosition.z);
		}
		else if(secondElementTransform.localPosition.x >= rightSide)
		{
			secondElementTransform.localPosition = new Vector3(leftSide,secondElementTransform.localPosition.y, secondElementTransform.localPosition.z);
		}
	}
}
