/*
 * Toggles physics on the first child's Rigidbody: throwStick makes it dynamic and resetStick makes
 * it kinematic again.
 */
using UnityEngine;

public class StickBehavior : MonoBehaviour
{
    public void throwStick(){
    	gameObject.transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = false;
    }
    public void resetStick(){
    	gameObject.transform.GetChild (0).GetComponent<Rigidbody> ().isKinematic = true;
    }
}
