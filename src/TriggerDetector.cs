/*
 * Tracks an AI bike's race progress and its braking through trigger zones. Entering a checkpoint
 * sets the OpponentController waypoint indices and a running position_counter, and entering Finish
 * counts a lap and turns off control at total_laps. Inside a brake zone the bike slows for about
 * two seconds and then drives on, and inside a Nitro zone shift stays on. If the bike stays in one
 * checkpoint too long, Update bumps its position and resets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TriggerDetector : MonoBehaviour {
	private OpponentController opponent_controller;
	private float trigger_timer;
	BikeAnimation  bike_animation;
	int lap;
	BikeControl bike_control;
	public bool check;
	float timer;
	public int position_counter;
	public GameObject spawn_points;
	public GameObject[] spawnPoints;
	/// <summary>
	/// Static, so every bike shares it: it counts the bikes that have reached total_laps, and each
	/// instance's Start sets it back to zero.
	/// </summary>
	public static int lap_counter_check;
	public int total_laps;
	public int curr_index;
	// Use this for initialization
	void Start () {
		lap_counter_check = 0;
		lap = 0;
		check = false;
		position_counter = 0;
		opponent_controller = gameObject.GetComponent<OpponentController> ();
		bike_animation = gameObject.GetComponentInChildren<BikeAnimation> ();
		bike_control = gameObject.GetComponent<BikeControl> ();
	}

	void Update() {
		if (check) {
			timer += Time.deltaTime;
			// The cast truncates, so this fires once timer reaches 6 seconds inside the same
			// checkpoint; the count then starts again from zero.
			if ((int)timer > 5) {
				position_counter = position_counter + 1;
				gameObject.GetComponent<OpponentController> ().resetOpponent ();
				timer = 0;
			}
		}
	}

	void OnTriggerStay(Collider other){
	        if (other.gameObject.tag == "brake") {
		    trigger_timer += Time.deltaTime;
			// Because of truncation, the first two seconds in a brake zone slow the bike, and from
			// 2 seconds on it moves forward with the brake off. OnTriggerExit clears the timer.
			if ((int)trigger_timer > 1) {
				opponent_controller.moveForward (0.1f);
				opponent_controller.bike_controller.brake = false;
						opponent_controller.steeringMovement (opponent_controller.newSteer);
			} else {
			    opponent_controller.throttle_check = true;
				opponent_controller.moveForward (-0.15f);
				opponent_controller.bike_controller.brake = true;
				opponent_controller.steeringMovement (opponent_controller.newSteer);
				opponent_controller.check_brake = true;
			}
		}else if(other.gameObject.tag == "Nitro"){
			opponent_controller.bike_controller.shift = true;
		}
	}
	
	void OnTriggerExit(Collider other){	
        if (other.gameObject.tag == "checkpoints") {
			check = false;
			timer = 0;
		}
		if (other.gameObject.tag == "brake") {
			trigger_timer = 0;
			opponent_controller.check_brake = false;
			opponent_controller.bike_controller.brake = false;
		}else if(other.gameObject.tag == "Nitro"){
			opponent_controller.bike_controller.shift = false;
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.gameObject.tag == "checkpoints") {
			check = true;
			if(!bike_control.crash){
			gameObject.GetComponent<OpponentController> ().currWaypointIndex = other.transform.GetSiblingIndex () + 1;
			gameObject.GetComponent<OpponentController> ().wayPointIndex = other.transform.GetSiblingIndex () + 1;
			// Only an index above waypoints.Length wraps to 0; an index equal to Length is kept.
			if (gameObject.GetComponent<OpponentController> ().currWaypointIndex > gameObject.GetComponent<OpponentController> ().waypoints.Length) {
				gameObject.GetComponent<OpponentController> ().currWaypointIndex = 0;
			}
			// Gives a progress score across laps: with 10 waypoints, lap 1 and a checkpoint at
			// sibling index 3, the score is 1 * 9 + 3 + 1 = 13.
			position_counter = lap * (gameObject.GetComponent<OpponentController> ().waypoints.Length - 1) + other.transform.GetSiblingIndex () + 1;
			}
		}


		if (other.gameObject.tag == "Finish") {
			lap += 1;
			position_counter =  position_counter + 1;
			if (lap == total_laps) {
				gameObject.GetComponent<BikeControl> ().activeControl = false;
				lap_counter_check++;
			}
		}
	}

	void OnCollisionEnter(Collision other){
			if (other.gameObject.tag == "stick") {				
				bike_animation.destroyEnemyBike ();
			}
	}

	/// <summary>
	/// Invoked by name from BikeAnimation.destroyEnemyBike, 3 seconds after a stick hit.
	/// </summary>
	void resetBike(){
		bike_animation.resetEnemyBike ();
	}
}
