using System.Collections.Generic;
using UnityEngine;

public class Skewer : MonoBehaviour
{
	public List<GameObject> skewerPoints = new List<GameObject>();
	public List<Health> ingredients = new List<Health>();
	public string state = "raw"; //raw, cooked, ruined
	public float grillMeter = 0;
	
	void Start()
	{
		for (int i = 0; i < skewerPoints.Count; i++)
		{
			ingredients.Add(null);
		}
	}

	public void Reset()
	{
		state = "raw";
		gameObject.tag = "Pickup";
		grillMeter = 0f;
		for (int i = 0; i < ingredients.Count; i++) {
			if (ingredients[i] != null) {
				Destroy(ingredients[i].gameObject);
			}
			ingredients[i] = null;
		}
	}

	public bool CheckIfRoomForIngredient()
	{
		if (state != "ruined") {
			bool ingredientAdded = false;
			for (int i = 0; ingredientAdded == false && i < ingredients.Count; i++) {
				if (ingredients[i] == null) {
					return true;
				}
			}
			return false;
		}
		else {
			return false;
		}
	}

	public bool AddIngredient(GameObject ingredient)
	{
		if (state != "ruined") {
			bool ingredientAdded = false;
			for (int i = 0; ingredientAdded == false && i < ingredients.Count; i++) {
				if (ingredients[i] == null) {
					state = "raw";
					grillMeter = 0;
					ingredientAdded = true;
					ingredient.GetComponent<Rigidbody>().isKinematic = true;
					ingredient.GetComponent<Collider>().enabled = false;
					ingredient.GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.None;
					ingredient.transform.parent = null;
					ingredient.transform.localPosition = skewerPoints[i].transform.position;
					ingredient.transform.parent = skewerPoints[i].transform.parent;
					ingredients[i] = ingredient.GetComponent<Health>();
					ingredients[i].renderer.material = ingredients[i].originalMaterial;
					return true;
				}
			}
			return false;
		}
		else {
			return false;
		}
	}
}
