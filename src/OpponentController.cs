/*
 * Drives an AI bike toward its current waypoint each frame by writing throttle and steering into
 * its BikeControl. It also moves the bike back to an earlier waypoint after too long without its
 * TriggerDetector reporting check. Start collects the waypoint children, and Update sets the speed
 * cap and runs the stuck timer before NavigateAI. NavigateAI takes throttle from the gap to the
 * required speed and steering from the waypoint's bearing. Apart from wrapping currWaypointIndex
 * to 0, this class only reads currWaypointIndex and wayPointIndex.
 */
using UnityEngine;

public class OpponentController : MonoBehaviour
{
	public enum AiState
	{
		FollowingPath,
		Overtaking
	}

	[Range (0, 180)]
	public float cautionAngle = 45;
	public float cautionAmount = 30;
	public float maxOvertakeTime = 5;

	public bool randomBehaviour = true;
	[Range (0, 0.1f)]
	public float steerSensitivity = 0.01f;
	[Range (0, 1f)]
	public float cautionSpeed = 0.3f;
	[Range (0, 1f)]
	public float accelerationSensitivity = 1f;
	[Range (0, 1f)]
	public float accelerationWander = 0.1f;
	[Range (0, 1f)]
	private float accelerationFluctationRate = 0.5f;
	[Range (0, 1f)]
	public float brakeSensitivity = 1f;
	[Range (0, 0.25f)]
	public float wanderRate = 0.1f;
	[Range (0, 25f)]
	public float maxWanderDistance = 3f;
	public bool check_brake;
	public bool throttle_check;

	public GameObject waypoint_container;
	public GameObject[] waypoints;
	private AiState aiState;
	public GameObject currentwaypoint;
	public float timer;
	public float trigger_timer;
	public BikeControl bike_controller;
	public int wayPointIndex;
	public int wayPoint_distance;
	public int counter;

	private float brakeSpeed = 50f;
	public GameObject raceManager;
	public int currWaypointIndex;
	private float angle;
	private float aproachingAngle;
	private float spinningAngle;
	private float cautionRequired;
	private Vector3 steerVector;
	private Vector3 lastStuckPos;
	public float newSteer;
	private Vector3 offsetTargetPos;
	private float targetAngle;
	private float topSpeed;
	private float requiredSpeed;
	private float throttleSensitvity;
	private float throttle;
	private float currentSpeed;
	private float randomValue;
	private float avoidOffset;
	private Transform target;
	private bool brakezone;
	[SerializeField]
	public CharacterMode character_mode = CharacterMode.AI;


	void Awake()
	{
		bike_controller = gameObject.GetComponent<BikeControl> ();
		wayPoint_distance = 4;
	}



	void Start ()
	{
		counter = 0;
		currWaypointIndex = 0;
		getWaypoints ();
		NavigateAI ();
	}

	void getWaypoints()
	{
		if (character_mode == CharacterMode.AI) {
			// Waypoints are collected only in AI mode; in any other mode the assigned array is
			// kept, and NavigateAI still indexes into it.
			waypoints = new GameObject[waypoint_container.transform.childCount];
			for (int i = 0; i < waypoint_container.transform.childCount; i++) {
				waypoints [i] = waypoint_container.transform.GetChild (i).gameObject;
			}
		}
	}

	void setAiCurrentWaypoint()
	{
		timer += Time.deltaTime;
		// Any frame where check is true zeroes the timer, so only a continuous stretch counts;
		// (int)timer > 8 first holds when timer reaches 9 seconds.
		if (gameObject.GetComponent<TriggerDetector> ().check)
			timer = 0;
		if ((int)timer > 8) {	
			resetOpponent ();
		}
	}

	void Update ()
	{
		// Inside a brake zone the cap is brakeSpeed (50); otherwise it is the bike's forward speed
		// limit.
		topSpeed = brakezone ? brakeSpeed  : bike_controller.bikeSetting.LimitForwardSpeed;
		setAiCurrentWaypoint ();
		NavigateAI ();
	}

	private void NavigateAI ()
	{
		// Once the index passes the last waypoint, it wraps to the first one.
		if (currWaypointIndex >= waypoints.Length) {
			currWaypointIndex = 0;
		}

		target = waypoints [currWaypointIndex].transform;
		Vector3 fwd = transform.forward;
		requiredSpeed = topSpeed;

		aproachingAngle = Vector3.Angle (target.forward, fwd);

		// A cautionRequired of 0 gives topSpeed, and 1 gives topSpeed * cautionSpeed, for example
		// 100 * 0.3 = 30.
		requiredSpeed = Mathf.Lerp (topSpeed, topSpeed * cautionSpeed, cautionRequired);

		offsetTargetPos = target.position;
		currentSpeed = bike_controller.speed;

		throttleSensitvity = requiredSpeed < currentSpeed ? brakeSensitivity : accelerationSensitivity;

		// Example: required 100, current 80 and sensitivity 1 give 20, clamped to full throttle 1;
		// going faster than required gives a negative value, using brakeSensitivity.
		throttle = Mathf.Clamp ((requiredSpeed - currentSpeed) * throttleSensitvity, -1, 1);
		// Perlin noise, sampled along time in the row chosen by randomValue, scales throttle
		// between about 1 - accelerationWander and 1, which is 0.9 to 1 at the default 0.1.
		throttle *= 1f - accelerationWander + (Mathf.PerlinNoise (Time.time * accelerationFluctationRate, randomValue) * accelerationWander);

		steerVector = transform.InverseTransformPoint (offsetTargetPos);

		// This is the bearing in degrees from the bike's forward axis, positive to the right.
		// Targets more than 150 degrees off (behind the bike) get only ±0.2, while 30 degrees
		// gives a steer of 30 * 0.01 = 0.3.
		targetAngle = Mathf.Atan2 (steerVector.x, steerVector.z) * Mathf.Rad2Deg;
		if (targetAngle > 150)
			targetAngle = 0.2f;
		else if (targetAngle < -150)
			targetAngle = -0.2f;
		newSteer = Mathf.Clamp (targetAngle * steerSensitivity, -1, 1);
		// While check_brake is true, no input is written, so BikeControl keeps whatever values it
		// last had.
		if (!check_brake) {
			if (throttle_check) {
				moveForward (0.5f);
				throttle_check = false;
			}
			moveForward (throttle);
			steeringMovement (newSteer);
		}
	}

	public void moveForward(float motor)
	{
		// Every throttle write also releases the bike's brake.
		bike_controller.brake = false;
		bike_controller.accelFwd = motor;
	}

	public void steeringMovement(float steer)
	{
		bike_controller.steerAmount = steer;
	}

	public void resetOpponent()
	{
		// Before the first checkpoint (wayPointIndex 0) the bike goes to waypoint 0. Position
		// progress is lowered by one to match.
		gameObject.transform.position = waypoints[Mathf.Max (wayPointIndex - 1, 0)].transform.position;
		gameObject.transform.eulerAngles = waypoints [Mathf.Max (wayPointIndex - 1, 0)].transform.eulerAngles;
		gameObject.GetComponent <TriggerDetector> ().position_counter -= 1;
		// Zeroing the timer restarts the stuck count after the bike is moved.
		timer = 0;
	}

	public void resetCrashOpponent()
	{
		// This uses the same placement and counter step as resetOpponent.
		gameObject.transform.position = waypoints[Mathf.Max (wayPointIndex - 1, 0)].transform.position;
		gameObject.transform.eulerAngles = waypoints [Mathf.Max (wayPointIndex - 1, 0)].transform.eulerAngles;
		gameObject.GetComponent <TriggerDetector> ().position_counter -= 1;
		timer = 0;
	}
}
