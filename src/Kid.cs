/*
 * Drives a child passenger that walks between standing positions on a nav mesh and, by chance,
 * misbehaves by grabbing bags or trash, pulling a hatch lever or running a shake machine.
 * ResolveKidAction picks a destination, and StartKidWalkEvent runs KidWalkTo as a coroutine on the
 * Passenger. That coroutine polls CheckKidTarget while walking and calls ResolveKidAction again on
 * arrival, which closes the loop. PickupItem parents an item to the kid and removes it from the
 * trash and player interaction lists. FixedUpdate watches for the kid getting stuck or being
 * carried for too long.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.AI;

public class Kid : MonoBehaviour {

	Rigidbody rigidbody;
	NavMeshAgent navMeshAgent;
	Control control;
	AudioSource audioSource;
	Passenger passenger;
	Transform kidTarget;
	Transform previousKidTarget;
	Rigidbody kidTargetRigidbody;
	/// <summary>
	/// Counts checks in a row that found no progress; a count above 10 triggers a response.
	/// </summary>
	int stuckCounter;
	/// <summary>
	/// Physics steps until the next progress check; 60 steps is about one second at Unity's default
	/// fixed timestep of 0.02 s.
	/// </summary>
	int stuckCheckCounter = 60;
	public AudioClip kidVoice;
	Vector3 lastPos = new Vector3 (0,0,0);

	/// <summary>
	/// Set after a pickup so that the next ResolveKidAction chooses a plain walk instead of more
	/// bad behaviour.
	/// </summary>
	bool justPickedUpItem;

	void Start () {
		navMeshAgent = GetComponent<NavMeshAgent>();
		control = Camera.main.GetComponent<Control>();
		rigidbody = GetComponent<Rigidbody>();
		audioSource = GetComponent<AudioSource>();
		passenger = GetComponent<Passenger>();
		passenger.kid = this;
	}

	void FixedUpdate () {
		if (passenger.state.Equals("notseated")) {
			stuckCheckCounter--;
			if (stuckCheckCounter < 1){
				stuckCheckCounter = 60;
				// Moving less than 3 units since the last check, or being carried (tagged Pickup),
				// counts as stuck. After 11 such checks in a row, roughly 11 seconds, a carrier is
				// made to throw the kid and fall, and an uncarried kid is passed to Destroyed.
				if(Vector3.Distance(transform.position, lastPos) < 3f || tag.Equals("Pickup")){
					stuckCounter++;
					if(stuckCounter > 10){
						if (tag.Equals("Pickup")) {
							passenger.lastPickedUpBy.ThrowPickup();
							passenger.lastPickedUpBy.SetRagdollOn();
							passenger.lastPickedUpBy.GoDown(false, true);
							audioSource.clip = kidVoice;
							audioSource.Play();
						}else{
							passenger.Destroyed();
						}
						
						stuckCounter = 0;
					}
				}else{
					stuckCounter = 0;
					// lastPos is updated only on progress, so distance is measured from the last
					// spot where the kid actually moved.
					lastPos = transform.position;
				}
			}
		}
	}

	/// <summary>
	/// An Idle kid is counted as a new walker and sent to a random standing position. Otherwise a
	/// roll above kidBadBehaviourChance, or a pickup just made, gives a plain walk; with a chance
	/// of 0.3, a roll of 0.5 walks. Bad behaviour drops any held item, then targets a machine, then
	/// trash, then a random spot.
	/// </summary>
	public void ResolveKidAction () {
		if (passenger.state.Equals("Idle")) {
			control.currentWalkerAmount++;
			int rand = Random.Range (0, control.instances.standingPositions.Count);
			StartKidWalkEvent (control.instances.standingPositions[rand].position);
		}else{
			if (Random.Range (0f, 1f) > Settings.level.kidBadBehaviourChance || justPickedUpItem) {
				//do nothing but just choose random walk
				justPickedUpItem = false;
				int rand = Random.Range (0, control.instances.standingPositions.Count);
				StartKidWalkEvent (control.instances.standingPositions[rand].position);
				Debug.Log("no bad behaviour");
			} else {
				Debug.Log("bad behaviour");
				if (passenger.heldObj != null) {
					//reset kid target if it was the held obj
					if (kidTarget == passenger.heldObj.transform) {
						kidTarget = null;
						kidTargetRigidbody = null;
					}
					passenger.DropItem();
				}
				if (control.instances.listForStuffForKidToUse.Count > 0 && Random.Range (0f, 1f) < Settings.level.kidTargetMachinesChance) {
					//do something with machine
					int rand = Random.Range (0, control.instances.listForStuffForKidToUse.Count);
					kidTarget = control.instances.listForStuffForKidToUse[rand];
					// A repeat of the previous target, or a null list entry, rerolls the whole
					// decision by calling ResolveKidAction again.
					if (kidTarget != previousKidTarget && kidTarget != null) {
						Debug.Log("machines ");
						kidTargetRigidbody = kidTarget.GetComponent<Rigidbody>();
						StartKidWalkEvent (kidTarget.position);
					}else{
						ResolveKidAction(); //call new kid action
					}
				} else if (control.trashInPlane.Count > 0) {
					//do something with trash
					int rand = Random.Range (0, control.trashInPlane.Count);
					kidTarget = control.trashInPlane[rand];
					// A repeated trash item is no longer a target but is still walked to.
					if (kidTarget != previousKidTarget) {
						if (kidTarget.parent != null && kidTarget.parent.tag.Equals("Grill")) { //if trash from grill, ignore
							kidTarget = null;
							StartKidWalkEvent (control.trashInPlane[rand].position); //goto random target
							return;
						}
						Debug.Log("trash ");
						kidTargetRigidbody = kidTarget.GetComponent<Rigidbody>();
						StartKidWalkEvent (control.trashInPlane[rand].position);
					}else{
						kidTarget = null;
						StartKidWalkEvent (control.trashInPlane[rand].position); //goto random target
					}
				} else {
					int rand = Random.Range (0, control.instances.standingPositions.Count);
					StartKidWalkEvent (control.instances.standingPositions[rand].position); //go to random spot if nothing is found
				}
			}
		}
	}

	/// <summary>
	/// Only the coroutine stored in passenger.walk can be stopped here, so it must hold the running
	/// walk. The walk runs on the Passenger component, which makes passenger.walk the handle shared
	/// with other code.
	/// </summary>
	public void StartKidWalkEvent (Vector3 targetPos) {
		if (passenger.walk != null){
			passenger.StopCoroutine (passenger.walk);
		}
		passenger.walk = KidWalkTo (targetPos);
		passenger.StartCoroutine (passenger.walk);
	}

	/// <summary>
	/// Checks the target every 0.25 s while IsTheCharacterMoving reports movement. The states
	/// runtoseat, down and resurrecting, or control.ended, end the loop without choosing a new
	/// action.
	/// </summary>
	public IEnumerator KidWalkTo (Vector3 location) {
		navMeshAgent.enabled = true;
		passenger.state = "notseated";
		passenger.animator.SetBool ("sitting", false);
		navMeshAgent.SetDestination (location);
		while (passenger.IsTheCharacterMoving ()) {
			if (kidTarget != null) {
				CheckKidTarget();
			}
			yield return new WaitForSeconds (0.25f);
		}
		passenger.walk = null;
		//decide what to do next
		if (!passenger.state.Equals("runtoseat") && !passenger.state.Equals("down") && !passenger.state.Equals("resurrecting") && !control.ended) {
			ResolveKidAction ();
		}
	}

	/// <summary>
	/// Acts only within 2.5 units of the target. The lever and shake machine branches return
	/// without recording previousKidTarget, so the same machine can be picked again right away.
	/// </summary>
	void CheckKidTarget () {
		if (kidTarget == null) { 
			return;
		}
		float distance = Vector3.Distance(kidTarget.position, transform.position);
		if (distance < 2.5f) {
			FixedJoint joint = kidTarget.GetComponent<FixedJoint>();
			// A FixedJoint with no connected body marks a bag. Removing the joint frees the bag
			// from where it was fixed.
			if (joint != null && joint.connectedBody == null) { //bag
				// The container is read before PickupItem runs, because PickupItem clears
				// Health.currentContainer.
				Container cont = kidTarget.GetComponent<Health>().currentContainer;
				Destroy (joint);
				Settings.level.kidBehavedBadly = true;
				PickupItem (kidTarget.gameObject);
				justPickedUpItem = true;
				cont.heldObj = null;
				return;
			} else if (kidTarget.tag.Equals("HatchLever")) { //lever
				Settings.level.kidBehavedBadly = true;
				Debug.Log ("pulled lever");
				if (!audioSource.isPlaying) {
					audioSource.clip = kidVoice;
					audioSource.Play();
				}
				HatchLever lever = kidTarget.GetComponent<HatchLever>();
				if (lever.state.Equals ("green")) {
					lever.SendMessage ("OpenHatch");
				}
				return;
			}else if (kidTarget.tag.Equals("ShakeMachine")){
				Settings.level.kidBehavedBadly = true;
				Debug.Log ("used shakemachine");
				if (!audioSource.isPlaying) {
					audioSource.clip = kidVoice;
					audioSource.Play();
				}
				ShakerMachine machine = kidTarget.GetComponent<ShakerMachine>();
				// A waiting machine is started, while a ready machine gives up its item only if
				// the kid's hands are empty.
				if (machine.mode.Equals("waiting")){
					passenger.animator.SetTrigger("interact");
					machine.StartWorking();
				}else if (machine.mode.Equals("ready") && passenger.heldObj == null){
					machine.spawnedItem.GetComponent<Rigidbody>().isKinematic = false;
					PickupItem(machine.spawnedItem.gameObject);
					machine.Reset();
				}
				return;
			}
			else if (!kidTargetRigidbody.isKinematic && control.trashInPlane.Contains (kidTarget)){ //carry trash
				Collider col = kidTargetRigidbody.GetComponent<Collider>();
				if (col != null && col.enabled == true) {  
					Settings.level.kidBehavedBadly = true;
					justPickedUpItem = true;
					PickupItem(kidTarget.gameObject);
				}
			}
			// Reached for trash and for targets that match no branch; remembering the target stops
			// ResolveKidAction from choosing it next time.
			previousKidTarget = kidTarget;
		}
	}

	/// <summary>
	/// Removes the item from trashInPlane and from each non-null player's in-front list, and keeps
	/// collidersInFront equal to the list size so players can no longer target the item.
	/// </summary>
	void PickupItem (GameObject g) {
		if (control.trashInPlane.Contains(g.transform)) {
			Debug.Log("trashfoundinlist");
			control.trashInPlane.Remove(g.transform);
		}
		if (!audioSource.isPlaying) {
			audioSource.clip = kidVoice;
			audioSource.Play();
		}
		Collider collid = g.GetComponent<Collider>();
		foreach (GameObject p in control.players) {
			if (p != null) {
				Throwing th = p.GetComponent<Throwing>();
				if (th.collidersInFrontList.Contains(collid)) {
					th.collidersInFrontList.Remove(collid);
					th.collidersInFront--;
				}
			}
		}
		// Made kinematic with its collider off, the item moves as a child of the kid, one unit in
		// front of it.
		g.GetComponent<Rigidbody>().isKinematic = true;
		g.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Extrapolate;
		collid.enabled = false;
		g.transform.parent = transform;
		g.transform.position = transform.position + transform.forward;
		passenger.heldObj = g;
		g.GetComponent<Health>().currentContainer = null;
	}
}
