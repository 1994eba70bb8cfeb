using UnityEngine;

public class HurdleDetector : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Only logs. It changes no race state.
	/// </summary>
	void OnCollisionEnter(Collision other){
		Debug.Log ("In On Collision Enter !!!");
	}
}
