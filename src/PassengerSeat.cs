/*
 * Holds a seat's identifier string as a public component field.
 */
using UnityEngine;

public class PassengerSeat : MonoBehaviour {

	public string seatIdentifier;
}
