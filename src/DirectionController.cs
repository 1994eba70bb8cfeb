/*
 * Tracks the player's progress around a track whose waypoints are the children of a container
 * object. Entering a checkpoint trigger sets the current waypoint from the trigger's sibling
 * index, checks facing against that waypoint, and moves the position count forward or back.
 * Crossing the finish after enough forward checkpoints raises finish_check, which the lap logic
 * consumes and clears.
 */
using UnityEngine;

public class DirectionController : MonoBehaviour {

	[SerializeField]
	public GameObject waypoint_container;

	[SerializeField]
	public GameObject[] waypoints;

	[SerializeField]
	public GameObject current_waypoint;

	public int lap_counter=0;
	public int position_counter=0;

	public bool wrong_direction_check=false;

	public float distance_debugger;

	public float acceleration;

	public int last_visit_waypoint;
	public int currWaypointIndex=0;

	public GameObject wrong_direction;

	public bool reset_press = false;

	public bool finish_check=false;

	public Transform currentTransform;

	BikeControl bike_control;

	public int actual_position =0;
	int lap=0;

	void Start(){
		lap = 0;
		reset_press = false;
		wrong_direction_check = false;
		// Start must run before any trigger event, because the array is sized from the container's
		// child count and filled in child order.
		waypoints = new GameObject[waypoint_container.transform.childCount];
		bike_control = this.gameObject.GetComponent<BikeControl>();


		getWayPoints ();
	}

	void getWayPoints(){
		for (int i = 0; i < waypoints.Length; i++) {
			waypoints [i] = waypoint_container.transform.GetChild (i).gameObject;
		}
	}

	/// <summary>
	/// Out-of-range indices wrap first. A dot product below -0.8, meaning nearly opposite, shows
	/// the warning, and any positive dot clears it. Values in between keep the current state, so
	/// the warning does not flicker.
	/// </summary>
	public void directionDetector(){
		if (currWaypointIndex >= waypoints.Length) {
			currWaypointIndex = 0;
		}

		if (currWaypointIndex < 0) {
			currWaypointIndex = waypoints.Length - 1;
		}


		if (Vector3.Dot (this.transform.forward, waypoints [currWaypointIndex].transform.forward.normalized) < -0.8f && wrong_direction_check == false) {
			wrong_direction.SetActive (true);
			wrong_direction_check = true;
		}


		if (Vector3.Dot (this.transform.forward, waypoints [currWaypointIndex].transform.forward.normalized) > 0 && wrong_direction_check == true) {
			wrong_direction.SetActive (false);
			wrong_direction_check = false;
		}
	}

	void OnTriggerEnter ( Collider other) {
		
		if (other.gameObject.tag == "checkpoints") {

			currWaypointIndex = other.transform.GetSiblingIndex ();

			directionDetector ();

			if (wrong_direction_check == false) {
				if (!bike_control.crash) {
					if (!bike_control.Backward) {
						lap_counter = lap_counter + 1;
						// With 10 waypoints, on lap 1 at index 3 this gives 1*9+3+1 = 13.
						actual_position = (lap * (waypoints.Length - 1)) + currWaypointIndex + 1;
						position_counter = actual_position;
					}
					if (bike_control.Backward) {
						lap_counter = lap_counter - 1;
						position_counter = position_counter - 1;
					}
				}
			} else if (wrong_direction_check == true && !bike_control.crash) {
				lap_counter-=1;
				position_counter -=1;
			}
		}

		// lap_counter must exceed half the waypoint count (more than 5 with 10 or 11 waypoints),
		// so a finish crossing without most checkpoints counts nothing.
		if (other.gameObject.tag == "Finish" && lap_counter > waypoints.Length/2) {
			finish_check = true;
			lap = lap + 1;

			position_counter = position_counter + 1;
		}

	}
}
