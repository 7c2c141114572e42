using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Shakes_Plane : MonoBehaviour
{
	private Quaternion originalRotation;
	private Vector3 originalPosition;
	private Quaternion qTo;
	private float timer = 0.0f;
	public int turbulence = -1;
	private float xRotation = 0.0f;
	private float yRotation = 0.0f;
	private float zRotation = 0.0f;
	private float rotateSpeed = 1f;
	private float groundTextureOffset = 0f;
	private float turbulenceOffset = 0f;
	public AudioSource audioSource;
	private float startLight;
	public float minLight, maxLight;
	private string lightMode = "down";
	private Light directionalLight;
	private float lightGradient = 0.05f;
	private Vector3 gravity = Physics.gravity;
	public Renderer groundRenderer;
	public bool objectsInTurbulenceMode = false;
	private int turbulenceShakeTimer = 4;
	private Control control;
	public bool tilting = false;
	public List<Transform> sideWaysTiltingObjects = new List<Transform>();
	public List<Transform> forwardTiltingObjects = new List<Transform>();
	public int pushPlayerCalculator = 10;

	void Start()
	{
		directionalLight = GameObject.FindGameObjectWithTag("DirectionalLight").GetComponent<Light>();
		startLight = directionalLight.intensity;
		originalRotation = transform.rotation;
		qTo = Quaternion.Euler(new Vector3(0, Random.Range(-5f, 1), 0));
		originalPosition = transform.position;
		control = Camera.main.GetComponent<Control>();
		minLight = Random.Range(0f, 0.2f);
		maxLight = Random.Range(0.8f, 1.1f);
	}

	public void StartTurbulence()
	{
		turbulence = Settings.level.planeTrembleTime;
		audioSource.Play();
	}

	void Update()
	{
		if (turbulence > 0) {
			if (lightMode == "down") {
				if (directionalLight.intensity > minLight) {
					directionalLight.intensity -= lightGradient;
				}
				else {
					lightMode = "up";
					minLight = Random.Range(0f, 0.2f);
				}
			}
			else {
				if (directionalLight.intensity < maxLight) {
					directionalLight.intensity += lightGradient;
				}
				else {
					lightMode = "down";
					maxLight = Random.Range(0.8f, 1.1f);
				}
			}
			turbulence -= 1;
			groundTextureOffset -= 0.0001f;
			if (groundTextureOffset <= -1f) {
				groundTextureOffset = 0f;
			}
			timer += Time.deltaTime;
			turbulenceShakeTimer -= 1;
			if (turbulenceShakeTimer < 1) {
				turbulenceShakeTimer = 4;
				transform.position = Vector3.Slerp(transform.position, transform.position + new Vector3(Random.Range(-3f, 3f), Random.Range(-3f, 3f), Random.Range(-3f, 3f)), Time.deltaTime);
			}
			if (timer > 0.5f) {
				if (turbulenceOffset > 0) {
					turbulenceOffset = Random.Range(-0.5f, -1.5f);
				}
				else {
					turbulenceOffset = Random.Range(0.5f, 1.5f);
				}
				if (transform.eulerAngles.x < originalRotation.eulerAngles.x) {
					xRotation = Random.Range(0f, 5f);
				}
				else {
					xRotation = Random.Range(0f, -5f);
				}
				if (transform.eulerAngles.y < originalRotation.eulerAngles.y) {
					yRotation = Random.Range(0f, 5f);
				}
				else {
					yRotation = Random.Range(0f, -5f);
				}
				if (transform.eulerAngles.z < originalRotation.eulerAngles.z) {
					zRotation = Random.Range(0f, 5f);
				}
				else {
					zRotation = Random.Range(0f, -5f);
				}
				qTo = Quaternion.Euler(new Vector3(xRotation, yRotation, zRotation));
				timer = 0f;
				rotateSpeed = Random.Range(1f, 2f);

				if (objectsInTurbulenceMode == false) {
					objectsInTurbulenceMode = true;
					for (int i = 0; i < control.players.Length; i++) {
						if (control.players[i] != null) {
							Throwing throwing = control.players[i].GetComponent<Throwing>();
							if (throwing.crewSeat == null && throwing.dead == false && !throwing.boxModeHostess) {
								if (throwing.heldObj != null) {
									throwing.ThrowPickup();
								}
								throwing.SetRagdollOn();
								throwing.rigidbody.AddForce(Random.Range(100, 300), Random.Range(100, 200), Random.Range(100, 300));
								throwing.GoDown(false, false);
								Settings.level.somebobyDownInTurbulence = true;
							}
						}
					}
					for (int i = 0; i < control.passengers.Count; i++) {
						if (control.passengers[i].state == "notseated") {
							control.passengers[i].GoDown();
							Settings.level.somebobyDownInTurbulence = true;
						}
					}
				}
			}
			transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation * qTo, Time.deltaTime * rotateSpeed);
			groundRenderer.material.SetTextureOffset("_MainTex", new Vector2(groundTextureOffset, 0f));
		}
		else if (tilting == false) {
			//when get out of turbulence
			if (turbulence == 0) {
				Physics.gravity = gravity;
				turbulence = -1;
				objectsInTurbulenceMode = false;
				directionalLight.intensity = startLight;
				control.TurbulenceOver();
				turbulenceShakeTimer = 2;
			}
			transform.position = Vector3.Slerp(transform.position, originalPosition, Time.deltaTime * 3f);
			groundTextureOffset -= 0.0001f;
			if (groundTextureOffset <= -1f) {
				groundTextureOffset = 0f;
			}
			timer += Time.deltaTime;

			if (timer > 2f) {
				if (transform.eulerAngles.x < originalRotation.eulerAngles.x) {
					xRotation = Random.Range(0f, 4f);
				}
				else {
					xRotation = Random.Range(0f, -4f);
				}
				if (transform.eulerAngles.y < originalRotation.eulerAngles.y) {
					yRotation = Random.Range(0f, 2f);
				}
				else {
					yRotation = Random.Range(0f, -2f);
				}
				if (transform.eulerAngles.z < originalRotation.eulerAngles.z) {
					zRotation = Random.Range(0f, 2f);
				}
				else {
					zRotation = Random.Range(0f, -2f);
				}

				qTo = Quaternion.Euler(new Vector3(xRotation, yRotation, zRotation));
				timer = 0f;
				rotateSpeed = Random.Range(0f, 1f);
			}
			transform.rotation = Quaternion.Slerp(transform.rotation, originalRotation * qTo, Time.deltaTime * rotateSpeed);
			groundRenderer.material.SetTextureOffset("_MainTex", new Vector2(groundTextureOffset, 0f));
		}
		else {
			if (pushPlayerCalculator > 0) {
				pushPlayerCalculator -= 1;
			}
		}
	}

	public bool TiltPlane(string direction)
	{
		if (turbulence == -1) {
			StartCoroutine(TiltPlaneIEnum(direction));
			return true;
		}
		return false;
	}

	private IEnumerator TiltPlaneIEnum(string direction)
	{
		int time = 0;
		tilting = true;
		float tiltRotateSpeed = 12f;
		pushPlayerCalculator = 11150;
		foreach (Transform tiltingObj in sideWaysTiltingObjects) {
			tiltingObj.SendMessage("StartAlarm");
		}

		switch (direction)
		{
			case "right":
				while (time < 80)
				{
					time += 1;
					if (time == 20) {
						UnFreezeSideways();
					}
					transform.rotation = Quaternion.RotateTowards(transform.rotation, originalRotation * Quaternion.Euler(new Vector3(-30, 0, 0)), Time.deltaTime * tiltRotateSpeed);
					foreach (Transform tiltingObj in sideWaysTiltingObjects) {
						tiltingObj.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 100f));
					}
					if (pushPlayerCalculator > 0) {
						foreach (GameObject player in control.players) {
							if (player != null) {
								player.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 40f));
							}
						}
						foreach (Transform trash in control.trashInPlane) {
							Health trashHealth = trash != null ? trash.GetComponent<Health>() : null;
							if (trash != null && trash.name != "Luggage" && trashHealth.currentConveyor == null) {
								trash.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, 10f));
							}
						}
					}

					yield return new WaitForSeconds(0.025f);
				}
				FreezeAll();
			break;
			case "left":
				while (time < 80)
				{
					time += 1;
					if (time == 20) {
						UnFreezeSideways();
					}
					transform.rotation = Quaternion.RotateTowards(transform.rotation, originalRotation * Quaternion.Euler(new Vector3(30, 0, 0)), Time.deltaTime * tiltRotateSpeed);
					foreach (Transform tiltingObj in sideWaysTiltingObjects) {
						tiltingObj.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, -100f));
					}
					if (pushPlayerCalculator > 0) {
						foreach (GameObject player in control.players) {
							if (player != null) {
								player.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, -40f));
							}
						}
						foreach (Transform trash in control.trashInPlane) {
							Health trashHealth = trash != null ? trash.GetComponent<Health>() : null;
							if (trash != null && trash.name != "Luggage" && trashHealth.currentConveyor == null) {
								trash.GetComponent<Rigidbody>().AddForce(new Vector3(0f, 0f, -10f));
							}
						}
					}
					
					yield return new WaitForSeconds(0.025f);
				}
				FreezeAll();
			break;
			case "down":
				while (time < 80)
				{
					time += 1;
					if (time == 20) {
						UnFreezeForward();
					}
					transform.rotation = Quaternion.RotateTowards(transform.rotation, originalRotation * Quaternion.Euler(new Vector3(0, 0, 40)), Time.deltaTime * tiltRotateSpeed);
					foreach (Transform tiltingObj in sideWaysTiltingObjects) {
						tiltingObj.GetComponent<Rigidbody>().AddForce(new Vector3(100f, 0f, 0f));
					}
					if (pushPlayerCalculator > 0) {
						foreach (GameObject player in control.players) {
							if (player != null) {
								player.GetComponent<Rigidbody>().AddForce(new Vector3(40f, 0f, 0f));
							}
						}
						foreach (Transform trash in control.trashInPlane) {
							Health trashHealth = trash != null ? trash.GetComponent<Health>() : null;
							if (trash != null && trash.name != "Luggage" && trashHealth.currentConveyor == null) {
								trash.GetComponent<Rigidbody>().AddForce(new Vector3(10f, 0f, 0f));
							}
						}
					}
					yield return new WaitForSeconds(0.025f);
				}
				FreezeAll();
			break;
			case "up":
				while (time < 80)
				{
					time += 1;
					if (time == 20) {
						UnFreezeForward();
					}
					transform.rotation = Quaternion.RotateTowards(transform.rotation, originalRotation * Quaternion.Euler(new Vector3(0, 0, -40)), Time.deltaTime * tiltRotateSpeed);
					foreach (Transform tiltingObj in sideWaysTiltingObjects) {
						tiltingObj.GetComponent<Rigidbody>().AddForce(new Vector3(-100f, 0f, 0f));
					}
					if (pushPlayerCalculator > 0) {
						foreach (GameObject player in control.players) {
							if (player != null) {
								player.GetComponent<Rigidbody>().AddForce(new Vector3(-40f, 0f, 0f));
							}
						}
						foreach (Transform trash in control.trashInPlane) {
							Health trashHealth = trash != null ? trash.GetComponent<Health>() : null;
							if (trash != null && trash.name != "Luggage" && trashHealth.currentConveyor == null) {
								trash.GetComponent<Rigidbody>().AddForce(new Vector3(-10f, 0f, 0f));
							}
						}
					}
					yield return new WaitForSeconds(0.025f);
				}
				FreezeAll();
			break;
		}
		time = 0;
		while (time < 60)
		{
			time += 1;
			transform.rotation = Quaternion.RotateTowards(transform.rotation, originalRotation * Quaternion.Euler(new Vector3(0, 0, 0)), Time.deltaTime * tiltRotateSpeed);
			yield return new WaitForSeconds(0.025f);
		}
		tilting = false;
	}

	private void UnFreezeSideways()
	{
		foreach (Transform tiltingObj in sideWaysTiltingObjects) {
			tiltingObj.GetComponent<Rigidbody>().constraints = 
				RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;
		}
	}
	private void UnFreezeForward()
	{
		foreach (Transform tiltingObj in sideWaysTiltingObjects) {
			tiltingObj.GetComponent<Rigidbody>().constraints = 
				RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		}
	}
	private void FreezeAll()
	{
		foreach (Transform tiltingObj in sideWaysTiltingObjects) {
			tiltingObj.GetComponent<Rigidbody>().constraints = 
				RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation;
		}
	}
}
