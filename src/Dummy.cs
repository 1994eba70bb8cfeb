/*
 * Only holds inspector-set targets and two float fields.
 */
using UnityEngine;

public class Dummy : MonoBehaviour {
	public GameObject target;
	public float resultant,resultant1;
	public GameObject target1;

	void Start () {
	}
}
