/*
 * Keeps a bag kinematic for half a second after spawning, then hands it to physics. Its
 * call_service marker shows between EnteredInFront and ExitedInFront and while OnHatch holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Luggage : MonoBehaviour {

	public Passenger passenger;
	public RectTransform call_service;
	public string callServiceText = string.Empty;
	Rigidbody rigidbody;
	bool onHatch;

	void Start () {
		rigidbody = GetComponent<Rigidbody>();
		rigidbody.isKinematic = true;
		StartCoroutine (ActivatePhysics());
	}

	IEnumerator ActivatePhysics () {
		yield return new WaitForSeconds (0.5f);
		rigidbody.isKinematic = false;
	}

	void Update () {

	}

	public void EnteredInFront () {
		// Stopping by name cancels a pending hide started by ExitedInFront, so coming back within
		// one second keeps the marker up.
		StopCoroutine("DeactivateCallService");
		// The marker sits in world space 2 units above the bag and 0.65 back along z.
		call_service.transform.position = new Vector3(0,2f,-0.65f) + transform.position;
		call_service.gameObject.SetActive(true);
	}

	public void ExitedInFront () {
		StartCoroutine ("DeactivateCallService");
	}

	IEnumerator DeactivateCallService () {
		yield return new WaitForSeconds (1f);
		// onHatch keeps the marker visible after the player leaves, while OffHatch hides it
		// directly.
		if (!onHatch) {
			call_service.gameObject.SetActive(false);
		}
	}

	void OnHatch () {
		call_service.gameObject.SetActive(true);
		onHatch = true;
	}

	void OffHatch () {
		onHatch = false;
		call_service.gameObject.SetActive(false);
	}

}
