/*
 * Each frame, rotates the object to look along its offset from the target plus a fixed vector, in
 * local space.
 */
using UnityEngine;


public class RearLookAt : MonoBehaviour {

	public Transform target;
	public Vector3 position;

	void Update () {
		
		Vector3 relativePos = transform.localPosition - target.localPosition;
		Quaternion rotation =  Quaternion.LookRotation (relativePos+position);
		transform.localRotation = rotation;


	}


}
