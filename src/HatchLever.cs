/*
 * Opens every hatch whose hatchIndex equals leverIndex and closes them again after the metagame's
 * hatch close time. State is red while the hatches are open and green otherwise. On each close,
 * paradrop orders that were still pending count as failed and the drop lists are emptied. In the
 * shown code, OpenHatch is only reached through the automatic countdown in FixedUpdate.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;



/// <summary>
/// Handles emergency lever and doors that open paradropping
/// </summary>
public class HatchLever : MonoBehaviour {

	Animator leverAnimator;
	new Renderer renderer;
	Control control;
	public int leverIndex;
	public List<Animator> hatchAnimators = new List<Animator>();
	public List<Collider> hatchColliders = new List<Collider>();
	public List<GameObject> hatchBlockers = new List<GameObject>();
	public bool automaticHatch;
	public string state = "green";
	public float automaticHatchDelay = 0.1f;
	public float opentime = 1500f;
	public float openCounter = -1;


	void Start() {
		renderer = GetComponent<Renderer>();
		control = Camera.main.GetComponent<Control>();
		leverAnimator = transform.GetChild(0).GetComponent<Animator>();
		// Hatches must already have registered themselves in their own Start, or this loop does
		// not collect them.
		foreach(Hatch hatch in control.instances.hatchIndex) {
			if(hatch.hatchIndex == leverIndex) {
				hatchAnimators.Add(hatch.GetComponent<Animator>());
				hatchColliders.Add(hatch.GetComponent<Collider>());
				// The blocker is the NavMeshObstacle under the hatch's parent, and it starts
				// inactive while the hatch is closed.
				hatchBlockers.Add(hatch.transform.parent.GetComponentInChildren<NavMeshObstacle>().gameObject);
				hatchBlockers[hatchBlockers.Count-1].SetActive(false);
			}
		}

		// Automatic levers hide their own renderer, their child's renderer and their collider.
		// They count down opentime plus the delay in physics steps: 1500 + 0.1 drops below 1 on
		// the 1500th step.
		if(automaticHatch) {
			openCounter = opentime;
			openCounter += automaticHatchDelay;
			GetComponent<Renderer>().enabled = false;
			transform.GetChild(0).GetComponent<Renderer>().enabled = false;
			GetComponent<Collider>().enabled = false;
		}

		
	}

	void FixedUpdate() {
		// The countdown pauses while the hatches are open (red) and restarts from opentime after
		// each opening.
		if(automaticHatch && state == "green") {
			openCounter -=1;
			if(openCounter < 1) {
				OpenHatch();
				openCounter = opentime;
				
			}
		}
	}




	void OpenHatch() {

		// The animator, collider and blocker lists are all filled in the same Start loop, so index
		// i refers to the same hatch in each.
		for(int i=0; i< hatchAnimators.Count; i++) {
			hatchAnimators[i].SetBool("hatchOpen", true);
			hatchColliders[i].enabled = true;
		}
		state = "red";
		leverAnimator.SetBool("LeverOn", true );
		StartCoroutine(WaitToClose());
		// Blockers switch on 0.75 seconds after opening, and WaitToClose switches them off
		// together with the hatches.
		StartCoroutine(BlockHatch());
		
	}

	IEnumerator BlockHatch() {
		yield return new WaitForSeconds(0.75f);
		for(int i=0; i< hatchBlockers.Count; i++) {
			hatchBlockers[i].SetActive(true);
		}
		
	}

	IEnumerator WaitToClose() {

		yield return new WaitForSeconds(Settings.metagame.hatchCloseTime);
		for(int i=0; i< hatchAnimators.Count; i++) {
			hatchAnimators[i].SetBool("hatchOpen", false);
			hatchColliders[i].enabled = false;
			hatchBlockers[i].SetActive(false);
		} 
		
		leverAnimator.SetBool("LeverOn", false);
		state = "green";
		CalculateFailedChainOrdersSinglePassenger();
		
	}

	void CalculateFailedChainOrders() {
		foreach(Passenger p in control.instances.paradroppedPassengers) {
			if(p.currentOrder != null) {
				if(p.currentOrder.chainedAmount > 0 && p.currentOrder.ready) {

					if(p.currentOrder.parentOrder != null) {
						p.currentOrder.parentOrder.passenger.RemoveFailedChainOrder(p.currentOrder.parentOrder.passenger.currentOrder);
					} else {
						p.RemoveFailedChainOrder(p.currentOrder);
					}

					GetComponent<AudioSource>().Play();
					control.ChangeScore(Settings.level.chainOrderFailed);
					
				}


			}

		}
		control.instances.paradroppedPassengers = new List<Passenger>();
		control.instances.droppedLuggage = new List<Luggage>();
		
	}
	/// <summary>
	/// Every passenger dropped during this opening whose current order is still of type paradrop
	/// shows a failed outcome and plays this lever's sound and the passenger's failure clip. It
	/// also gets a small satisfaction change, and the new value is queued in
	/// listOfPassengerHappinessess, which Instances hands to passengers it later spawns from the
	/// toilet.
	/// </summary>
	void CalculateFailedChainOrdersSinglePassenger() {
		for(int p=0; p < control.instances.paradroppedPassengers.Count; p++) {
			Passenger passenger = control.instances.paradroppedPassengers[p];
			if(passenger.currentOrder != null && passenger.currentOrder.orderType == "paradrop") {			
					StartCoroutine(control.references.MultiParadropOutcome(passenger.currentOrder.orderSpriteIndex, false));

					GetComponent<AudioSource>().Play();

					passenger.GetComponent<AudioSource>().volume = 1f;
					passenger.GetComponent<AudioSource>().clip = passenger.failureClip;
					passenger.GetComponent<AudioSource>().Play();


		passenger.ChangeCustomerSatisfaction(Order.OrderSize.small, "");
		control.instances.listOfPassengerHappinessess.Add(passenger.customerSatisfaction);


				
			}

		}
		// Fresh lists make the next opening start with no dropped passengers or luggage.
		control.instances.paradroppedPassengers = new List<Passenger>();
		control.instances.droppedLuggage = new List<Luggage>();
		
	}

}
