// Stand-in for the motorbike physics asset's BikeCamera script: it holds what the camera follows.
// Nothing is rendered.
using UnityEngine;

public class BikeCamera : MonoBehaviour
{
	public Transform target;
	public LapManager lap_manager;
}
