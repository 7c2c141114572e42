/*
 * Per-item state for things that are cooked, served and trashed. Awake caches the components, the
 * shared material and the spawn pose, and Cooked swaps in the grilled material. The faced hooks
 * toggle a shader outline. Respawn clones the item at its spawn pose. ItemFall sinks it into a
 * hatch, unlisting trash and freeing its container, then destroys it.
 */
using UnityEngine;
using System.Collections;

public class Health : MonoBehaviour {

	public Vector3 defaultPos;
	public Vector3 defaultRotation;
	public Container currentContainer;
	public Conveyor currentConveyor;
	public bool cooked;
	public Material grilledMaterial;
	public Material originalMaterial;
	public new Renderer renderer;
	public new Rigidbody rigidbody;
	public new Collider collider;
	public bool trashed;
	public bool ignoreEndTrashCalculation;
	public bool destroyWhenCollidingWithTilting;

	Vector3 spawnPos;
	Quaternion spawnRot;
	bool falling;

	void Awake () {
		if (renderer == null) {
			renderer = GetComponent<Renderer>();
		}
		if (rigidbody == null) {
			rigidbody = GetComponent<Rigidbody>();
		}
		if (collider == null) {
			collider = GetComponent<Collider>();
		}
		// sharedMaterial is read before Cooked or the outline create a per-renderer instance
		// through renderer.material.
		if (originalMaterial == null && renderer != null) {
			originalMaterial = renderer.sharedMaterial;
		}
		spawnPos = transform.position;
		spawnRot = transform.rotation;
	}

	public void Cooked () {
		cooked = true;
		if (grilledMaterial != null) {
			renderer.material = grilledMaterial;
		}
	}

	public void SetOnConveyor (Conveyor conveyor) {
		currentConveyor = conveyor;
	}

	void OnTriggerExit (Collider other) {
		// The link is cleared only when leaving the conveyor it was set on, so crossing another
		// conveyor's trigger keeps it.
		if (currentConveyor != null && other.GetComponent<Conveyor>() == currentConveyor) {
			currentConveyor = null;
		}
	}

	public void EnteredInFront (Throwing t) {		// highlight while a player faces it
		if (renderer != null) {
			renderer.material.SetFloat("_Outline", 1f);
		}
	}

	public void ExitedInFront () {
		if (renderer != null) {
			renderer.material.SetFloat("_Outline", 0f);
		}
	}

	void Setname () {
		name = name.Replace("(Clone)", "");
	}

	void GoToDefaultRotation () {
		transform.eulerAngles = defaultRotation;
	}

	// Replacement for an item the carts destroyed while tilting (the caller destroys this one); trash is not replaced
	public void Respawn () {
		Control control = Camera.main.GetComponent<Control>();
		// List.Remove both tests and unlists: an item listed as trash is dropped from trashInPlane
		// and, like a trashed one, is not replaced.
		if (trashed || control.trashInPlane.Remove(transform)) {
			return;
		}
		// Instantiate carries this item's current state, so the copy's links, joints, colliders
		// and body are reset below. The name is reset because Instantiate adds "(Clone)", and
		// serving matches items by name.
		GameObject copy = Instantiate(gameObject, spawnPos, spawnRot);
		copy.name = name;
		Health h = copy.GetComponent<Health>();
		h.currentContainer = null;
		h.currentConveyor = null;
		foreach (Joint j in copy.GetComponents<Joint>()) {
			Destroy(j);
		}
		foreach (Collider c in copy.GetComponentsInChildren<Collider>()) {
			c.enabled = true;
		}
		h.rigidbody.isKinematic = false;
		h.rigidbody.velocity = Vector3.zero;
	}

	void ItemFall (Vector3 hatchCenter) {
		// The falling flag makes repeated calls start only one fall.
		if (!falling) {
			falling = true;
			StartCoroutine(Falling(hatchCenter));
		}
	}

	IEnumerator Falling (Vector3 hatchCenter) {
		Control control = Camera.main.GetComponent<Control>();
		if (control.trashInPlane.Remove(transform)) {
			Settings.level.trashDroppedFromHatch = true;
		}
		Luggage luggage = GetComponent<Luggage>();
		if (luggage != null) {
			control.instances.droppedLuggage.Add(luggage);
			SendMessage("OnHatch");
		}
		// The container is freed only if it still holds this item.
		if (currentContainer != null && currentContainer.heldObj == gameObject) {
			currentContainer.heldObj = null;
		}
		foreach (Collider c in GetComponentsInChildren<Collider>()) {
			c.enabled = false;
		}
		rigidbody.isKinematic = true;
		transform.SetParent(null);
		// 40 steps 0.02 s apart, about 0.8 s in all; each step closes a fifth of the gap to the
		// hatch centre, then sinks 0.15.
		for (int i = 0; i < 40; i++) {
			transform.position = Vector3.Lerp(transform.position, hatchCenter, 0.2f) + Vector3.down * 0.15f;
			yield return new WaitForSeconds(0.02f);
		}
		if (luggage != null) {
			SendMessage("OffHatch");
		}
		Destroy(gameObject);
	}
}
