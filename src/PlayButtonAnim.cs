/*
 * Spins this object about its z axis at 72 degrees per second, one full turn every five seconds.
 */
using UnityEngine;

public class PlayButtonAnim : MonoBehaviour {

	void Update ()
	{
		gameObject.GetComponent <Transform> ().Rotate (0, 0, 72 * Time.deltaTime);
	}
}
