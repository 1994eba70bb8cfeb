/*
 * Holds a vehicle reference set in the Inspector and offers nextVehicle, which takes an index, for
 * UI events.
 */
using UnityEngine;

public class PanelManager : MonoBehaviour {

	public GameObject vehicle;

	public void nextVehicle(int i)
	{
	}
}
