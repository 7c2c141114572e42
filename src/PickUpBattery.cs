/*
 * Holds a battery's current energy level and a loading time, 60 by default.
 */
using UnityEngine;

public class PickUpBattery : MonoBehaviour {

	public float currentEnergyLevel;
	public float loadingTime = 60f;
}
