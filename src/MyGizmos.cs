/*
 * Draws a yellow sphere of radius size at this object's position in the editor scene view.
 */
using UnityEngine;

public class MyGizmos : MonoBehaviour {

	public float size;

	void Start () {
		
	}

	void OnDrawGizmos ()
	{
		Gizmos.color = Color.yellow;
		Gizmos.DrawSphere (transform.position, size);

	}
}
