using UnityEngine;

/// <summary>
/// The rider on a bike: swings the stick, and falls off and gets up again when the bike crashes.
/// </summary>
public class BikeAnimation : MonoBehaviour
{
	Animator animator;
	BikeControl bike_control;

	void Awake ()
	{
		animator = gameObject.GetComponent<Animator> ();
		bike_control = gameObject.GetComponentInParent<BikeControl> ();
	}

	/// <summary>
	/// The stick is raised while attack is true and swung when it turns false.
	/// </summary>
	public void tryAttack (bool attack)
	{
		animator.SetBool ("attack", attack);
	}

	/// <summary>
	/// The player's bike hit an obstacle; the rider is up again 3 seconds later.
	/// </summary>
	public void crashBike ()
	{
		bike_control.crash = true;
		Invoke ("riseBike", 3);
	}

	void riseBike ()
	{
		bike_control.crash = false;
	}

	/// <summary>
	/// A thrown stick hit an AI bike; 3 seconds later its TriggerDetector puts it back.
	/// </summary>
	public void destroyEnemyBike ()
	{
		bike_control.crash = true;
		gameObject.GetComponentInParent<TriggerDetector> ().Invoke ("resetBike", 3);
	}

	/// <summary>
	/// Called by TriggerDetector.resetBike: the bike rides on from its last waypoint.
	/// </summary>
	public void resetEnemyBike ()
	{
		bike_control.crash = false;
		gameObject.GetComponentInParent<OpponentController> ().resetCrashOpponent ();
	}
}
