/*
 * Floor-hatch trigger. In Start it registers in Control's hatch list so levers can collect the
 * hatches with their index. Passengers, pickups and snakes that enter are moved to layer 9 and
 * sent a fall message with the hatch position. Players get onHatch set, their last hatch centre
 * stored and Throwing.Fall called, and onHatch is cleared again when they leave.
 */
using UnityEngine;

/// <summary>
/// Handles hatch colliders
/// </summary>
public class Hatch : MonoBehaviour {

	public int hatchIndex;
	Control control;

	void Start() {
		control = Camera.main.GetComponent<Control>();
		control.instances.hatchIndex.Add(this);
	}
	
	void OnTriggerEnter(Collider other) {


		if (other.gameObject.tag == "Passenger") {
			other.gameObject.layer = 9;
			other.gameObject.SendMessage("Fall" , transform.position);
		}

		if (other.gameObject.tag == "Player") {

			Throwing throwing = other.GetComponent<Throwing>();
			if(throwing != null) {

				throwing.onHatch = true;

				throwing.lastHatchCenter = transform.position;
				throwing.Fall(transform.position);
			}
		}

		if (other.gameObject.tag == "Pickup") {
			other.gameObject.layer = 9;
			other.gameObject.SendMessage("ItemFall" ,transform.position);
		}

		if(other.gameObject.tag == "Snake") {
			other.gameObject.layer = 9;
			other.gameObject.SendMessage("Fall" , transform.position);
		}



	}

	void OnTriggerExit(Collider other) {
		
		if (other.gameObject.tag == "Player") {
			
			Throwing throwing = other.GetComponent<Throwing>();
			if(throwing != null) {
				throwing.onHatch = false;
			}
		}

	}

}
