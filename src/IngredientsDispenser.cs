/*
 * Spawns an ingredient prefab one unit above the dispenser, then returns null to every request
 * until the level's disabled time has passed. GetNearestIngredient chooses the prefab index. In
 * directional mode it returns the spawnTypes marker closest to the given position, and otherwise
 * it always returns 0.
 */
using UnityEngine;
using System.Collections;

public class IngredientsDispenser : MonoBehaviour {

	public Transform[] spawnTypes;
	public GameObject[] spawnPrefabs;
	public string[] spawnModes;
	public bool directionalSpawnMode;
	bool canBeInteractedWith = true;

	public GameObject GetItem(int itemNro) {
		if(canBeInteractedWith) {
			GameObject prefab = spawnPrefabs[itemNro];
			spawnModes[itemNro] = "waiting";
			GameObject spawnedItem =  Instantiate(prefab, transform.position+new Vector3(0, 1, 0), Quaternion.identity);
			// Removes the last seven characters, which is the "(Clone)" suffix Unity adds to
			// instantiated objects.
			spawnedItem.name = spawnedItem.name.Substring(0, spawnedItem.name.Length - 7);
			spawnModes[itemNro] = "";
			canBeInteractedWith = false;
			// The Wait coroutine clears the lockout, so requests made while it runs get null.
			StartCoroutine(Wait());
			return spawnedItem;
		} else {
			return null;
		}
		
		
	}

    IEnumerator Wait() {
        yield return new WaitForSeconds(Settings.level.ingredientDispenserDisabledTime);
        canBeInteractedWith = true;
    }

	public void PulseAtStart() {   // called from GM
		Animation animation = GetComponent<Animation>();
		if(transform.localScale == new Vector3(1f, 1f, 1f)) {
			animation.Play("Dispenser_Pulse");
		} else {
			animation.Play("IngredientDispenser_Pulse");
		}
		
	}

	public int GetNearestIngredient(Vector3 pos) {
		if(directionalSpawnMode) {
			float closestDist = 100;
			// Only markers closer than 100 units are considered, and -1 is returned when none is
			// that close.
			int closestIndex = -1;

			for(int i = 0; i<spawnTypes.Length;i++) {
				float dist = Vector3.Distance(spawnTypes[i].position, pos);
				if(dist < closestDist) {
					closestDist = dist;
					closestIndex = i;
				}
			}
			return closestIndex;
		} else {
			return 0;
		}
	}




}
