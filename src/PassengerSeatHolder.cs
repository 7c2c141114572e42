/*
 * Attaches one Passenger reference to a game object as a component.
 */
using UnityEngine;

public class PassengerSeatHolder : MonoBehaviour {

	public Passenger passenger;
}
