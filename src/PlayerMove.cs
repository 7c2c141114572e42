/*
 * Moves a player's rigidbody from its control set's stick, relative to the camera's flattened
 * facing, with a sprint that spends a meter refilled while not sprinting; nothing runs unless a
 * control set is assigned and the Throwing component on the same object is enabled.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour {

	public ControlSet controlSet;
	public Transform mainCam;
	public float speed = 5f;
	public float sprintSpeed = 8.5f;

	float sprintPower = -1;		// drains while sprinting (cA), refills when not, up to Settings.level.maxSprintPower
	const float sprintCost = 50f;
	const float sprintRecharge = 15f;
	Rigidbody rb;
	Throwing throwing;

	void Awake () {
		rb = GetComponent<Rigidbody>();
		throwing = GetComponent<Throwing>();
	}

	void FixedUpdate () {
		if (controlSet == null || !throwing.enabled) {		// the passive character in single player shares the control set
			return;
		}
		// The -1 start value marks the meter as unfilled, so it takes the level's maximum on the
		// first active physics step.
		if (sprintPower < 0) {
			sprintPower = Settings.level.maxSprintPower;
		}
		Transform cam = mainCam != null ? mainCam : Camera.main.transform;
		Vector3 forward = Vector3.ProjectOnPlane(cam.forward, Vector3.up).normalized;
		Vector3 right = Vector3.ProjectOnPlane(cam.right, Vector3.up).normalized;
		Vector3 dir = Vector3.ClampMagnitude(right * controlSet.move.X + forward * controlSet.move.Y, 1f);

		bool sprinting = controlSet.cA.IsPressed && sprintPower > 0 && dir.sqrMagnitude > 0.01f;
		// Per physics step sprinting costs 50 and resting gives back 15, so with a maximum of 500
		// a full meter lasts 10 steps.
		sprintPower = Mathf.Clamp(sprintPower + (sprinting ? -sprintCost : sprintRecharge), 0, Settings.level.maxSprintPower);

		Vector3 target = dir * (sprinting ? sprintSpeed : speed);
		// Only horizontal velocity is steered, by at most 2 units per step, so the vertical speed
		// from gravity is kept.
		rb.velocity = Vector3.MoveTowards(rb.velocity, new Vector3(target.x, rb.velocity.y, target.z), 2f);
		if (dir.sqrMagnitude > 0.01f) {
			transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.LookRotation(dir), 20f);
		}
	}
}
