using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SlidingObject : MonoBehaviour
{
	private Control control;
	private new Rigidbody rigidbody;
	private bool moving;
	private new Renderer renderer;
	private Material originalMaterial;
	private bool stoppedMoving;

	void Awake()
	{
		control = Camera.main.GetComponent<Control>();
		rigidbody = GetComponent<Rigidbody>();
		renderer = GetComponent<Renderer>();
		originalMaterial = renderer.material;
	}

	void LateUpdate()
	{
		if (rigidbody.velocity.magnitude > 1f) {
			moving = true;
		}
		else {
			moving = false;
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if (control.plane.tilting && moving) {
			if (collision.collider.tag == "Puke") {
				Destroy(collision.collider.gameObject);
				Instantiate(control.references.objectDestroyedPrefab, collision.collider.transform.position, Quaternion.identity);
			}
			if (collision.collider.GetComponent<Health>() != null) {
				if (collision.collider.tag == "Player" || collision.collider.tag == "Passenger") {
					if (collision.collider.tag == "Player") {
						Throwing throwing = collision.collider.gameObject.GetComponent<Throwing>();
						if (collision.collider.gameObject.name == "Player_AutoHostess(Clone)" && throwing.boxModeHostess) {
							return;
						}
					}
					Instantiate(control.references.smokeBuffPrefab, transform.position + new Vector3(0f, 1f, 0f), Quaternion.identity);
					collision.collider.gameObject.SendMessage("Destroyed");
				}
				else {
					Health health = collision.collider.gameObject.GetComponent<Health>();
					if (health != null) {
						if (health.tag == "Pickup" || health.destroyWhenCollidingWithTilting) {
							Instantiate(control.references.objectDestroyedPrefab, health.transform.position, Quaternion.identity);
							health.Respawn();
							foreach (GameObject player in control.players) {
								if (player != null) {
									Throwing playerThrow = player.GetComponent<Throwing>();
									if (playerThrow.collidersInFrontList.Contains(collision.collider)) {
										playerThrow.collidersInFrontList.Remove(collision.collider);
										playerThrow.collidersInFront = playerThrow.collidersInFrontList.Count;
									}
								}
							}
							Destroy(collision.collider.gameObject);
						}
					}
				}
			}
		}
	}

	public void StartAlarm()
	{
		StartCoroutine(FlashingAlarm());
	}

	IEnumerator FlashingAlarm()
	{
		float alarmFlashTimer = 0f;
		bool redOn = false;
		while (alarmFlashTimer < 2f) {
			alarmFlashTimer += 0.25f;
			if (redOn == false) {
				renderer.material = originalMaterial;
			}
			else {
				renderer.material = control.references.cartAlarmMaterial;
			}
			if (redOn == false)	{
				redOn = true;
			}
			else {
				redOn = false;
			}
			yield return new WaitForSeconds(0.25f);
		}
		renderer.material = originalMaterial;
	}

	void OnTriggerEnter(Collider other)
	{
		if (control.plane.tilting && moving) {
			if (other.GetComponent<Health>() != null) {
				if (other.tag == "Player" || other.tag == "Passenger") {
					if (other.tag == "Player" && other.gameObject.GetComponent<Throwing>().boxModeHostess) {
						return;
					}
					GameObject deadGuy = Instantiate(control.deathParticlePrefab, other.transform.position, Quaternion.identity);
					other.gameObject.SendMessage("Destroyed");
				}
				else {
					Health health = other.GetComponent<Health>();
					if (health != null && health.destroyWhenCollidingWithTilting) {
						Destroy(other.gameObject);
					}
				}
			}
		}
	}
}
