// Stand-in for the motorbike physics asset's BikeControl script: it holds the inputs and settings
// that the game's scripts set and read. The bike is not simulated.
using UnityEngine;

public class BikeControl : MonoBehaviour
{
	[System.Serializable]
	public class BikeSetting
	{
		public float maxWheelie = 40;
		public float maxSteerAngle = 30;
		public float LimitForwardSpeed = 220;
	}

	public BikeSetting bikeSetting = new BikeSetting ();
	public bool activeControl = true;
	public float accelFwd;
	public float steerAmount;
	public bool brake;
	public bool shift;
	public bool crash;
	public bool Backward;
	// The bike's speed, in LimitForwardSpeed's units; the physics would set it, here a test may.
	public float speed;
}
