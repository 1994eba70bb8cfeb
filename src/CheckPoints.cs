using UnityEngine;

public class CheckPoints : MonoBehaviour {

	GameObject[] checkPoints;

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
