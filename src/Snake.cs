/*
 * Snake enemies chase the nearest living, unstunned player across the nav mesh, and stop when the
 * level has ended or no player qualifies. Touching a player whose PlayerMove is enabled counts a
 * snake problem, makes the player throw what they hold and disables their movement for the level's
 * stun time. The stunned set is static, so all snakes skip the same players, and the stun
 * coroutine runs on the level's Control so it continues after the snake is gone. Fall drops a
 * snake through a hatch for two seconds and then destroys it.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

public class Snake : MonoBehaviour {

	static HashSet<Throwing> stunned = new HashSet<Throwing>();
	NavMeshAgent navMeshAgent;
	Control control;
	bool falling;

	void Start() {
		control = Settings.level.control;
		navMeshAgent = GetComponent<NavMeshAgent>();
		Settings.level.snakes.Add(this);
	}

	void Update() {
		if (falling) {
			return;
		}
		Transform target = null;
		foreach (GameObject player in control.players) {
			if (!control.ended && player != null && !stunned.Contains(player.GetComponent<Throwing>()) && !player.GetComponent<Throwing>().dead
				&& (target == null || Vector3.Distance(transform.position, player.transform.position) < Vector3.Distance(transform.position, target.position))) {
				target = player.transform;
			}
		}
		if (target != null) {
			navMeshAgent.SetDestination(target.position);
		} else {
			navMeshAgent.ResetPath();
		}
	}

	void OnTriggerEnter(Collider other) {
		Throwing throwing = other.GetComponent<Throwing>();
		if (!falling && other.gameObject.tag == "Player" && throwing != null && !stunned.Contains(throwing) && other.GetComponent<PlayerMove>().enabled) {
			Settings.level.snakeProblems++;
			control.StartCoroutine(Stun(throwing));
		}
	}

	static IEnumerator Stun(Throwing throwing) {
		stunned.Add(throwing);
		if (throwing.heldObj != null) {
			throwing.ThrowPickup();
		}
		PlayerMove playerMove = throwing.GetComponent<PlayerMove>();
		playerMove.enabled = false;
		yield return new WaitForSeconds(Settings.level.stunnedBySnakeTime);
		if (throwing != null && !throwing.dead) {
			playerMove.enabled = true;
		}
		stunned.Remove(throwing);
	}

	public void Fall(Vector3 hatchCenter) {
		if (!falling) {
			falling = true;
			navMeshAgent.enabled = false;
			transform.position = new Vector3(hatchCenter.x, transform.position.y, hatchCenter.z);
			StartCoroutine(FallThrough());
		}
	}

	IEnumerator FallThrough() {
		for (float t = 0; t < 2f; t += Time.deltaTime) {
			transform.position += Vector3.down * 6f * Time.deltaTime;
			yield return null;
		}
		Destroy(gameObject);
	}

	void OnDestroy() {
		Settings.level.snakes.Remove(this);
	}
}
