/*
 * Runs a shake-making machine through the mode strings "waiting", "working" and "ready".
 * StartWorking takes the objects held by two ingredient containers, draws in accepted ones and
 * pushes rejected ones away. DefineShake then picks a recipe index from the accepted names, and
 * SpawnItem places the matching prefab at spawnPoint right away. While mode is "working",
 * FixedUpdate calls Work every physics step to count timer down and refresh the progress bar, and
 * once timer drops below zero the machine becomes "ready". ItemCollected and Reset return it to
 * "waiting", and coroutines handle delayed animation triggers, colour fades and sounds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShakerMachine : MonoBehaviour
{
	public Container ingredientContainer1;
	public Container ingredientContainer2;

	public string mode = "waiting";
	public Renderer shakeMonitorRenderer;
	public Renderer shakeTankRenderer;

	public RectTransform workBar;
	public float workBarStartWidth;
	/// <summary>
	/// Number of physics steps during which FixedUpdate refreshes the progress bar. Work sets it to
	/// 20 on each step it keeps working.
	/// </summary>
	private int workTimer;
	/// <summary>
	/// Amount Work subtracts from timer per call. At 1, timer counts physics steps.
	/// </summary>
	public float variableActivationTime = 1f;
	/// <summary>
	/// Remaining work. Work and FixedUpdate compare it against
	/// Settings.level.defaultShakeDispensingTime to get progress.
	/// </summary>
	private float timer = -1;

	/// <summary>
	/// Ingredients are matched by GameObject name, so the held object's name must equal an entry
	/// exactly.
	/// </summary>
	public List<string> acceptedItems = new List<string>();


	/// <summary>
	/// Prefabs indexed by shakeIndex, which DefineShake sets between 0 and 8, so this array needs
	/// at least nine entries.
	/// </summary>
	public GameObject[] items;

	public Renderer progressBarRenderer;

	public Material progressBarMaterial;

	public Animator animator;

	private List<string> ingredients = new List<string>();

	private int shakeIndex;

	private bool spawned;

	public AudioClip startSound;
	public AudioClip readySound;


	/// <summary>
	/// Shader switches chosen by DefineShake and applied later by ChangeShakeColor.
	/// </summary>
	private bool materialBlueberry;
	private bool materialBanana;
	private bool materialTwoOfThesame;
	private bool materialPuke;

	public Animation animation;

	private AudioSource audio;

	public Transform spawnPoint;
	public GameObject spawnedItem;

	void Start ()
	{
		timer = Settings.level.defaultShakeDispensingTime;
		workBar = Instantiate(Camera.main.GetComponent<Control>().workBarPrefab, new Vector3(0f, 2f, 0f), Quaternion.identity).GetComponent<RectTransform>();
		workBar.SetParent(transform);
		workBarStartWidth = workBar.rect.width;
		workBar.gameObject.SetActive(false);
		// The renderer's own material is cached, so progress changes affect only this machine's
		// bar.
		progressBarMaterial = progressBarRenderer.material;
		progressBarMaterial.SetFloat("_Progress", 0);
		
		
		//flip for east and west machines
		if(Mathf.Abs(transform.eulerAngles.y) > 135f)
		{
			// A machine turned between 135 and 235 degrees about Y gets its bar shifted and rolled
			// 180 degrees so it still reads correctly.
			if(Mathf.Abs(transform.eulerAngles.y) < 235f)
			{
				progressBarRenderer.transform.position += new Vector3(0f, 1f, 0.8f);
				progressBarRenderer.transform.eulerAngles += new Vector3(0f, 0f, 180f);
			}
		}
		// The bar is tilted to match the main camera's pitch, offset by 90 degrees, so it faces
		// the camera.
		progressBarRenderer.transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x - 90f, progressBarRenderer.transform.eulerAngles.y, progressBarRenderer.transform.eulerAngles.z);
		progressBarRenderer.enabled = false;
		
		audio = GetComponent<AudioSource>();
	}
	
	public void ResetWork()
	{
		workTimer = 0;
		timer = Settings.level.defaultShakeDispensingTime;
	}

	// Update is called once per frame
	void Update ()
	{ 
	}

	public void StartWorking()
	{
		// The list is rebuilt on each call, so ingredients from an earlier run never carry over.
		ingredients = new List<string>();

		//Container 1
		if (ingredientContainer1.heldObj != null)
		{
			// An accepted object loses its tag, becomes kinematic, is detached from the container
			// joint, and is lifted and destroyed by SuckObject.
			if (acceptedItems.Contains(ingredientContainer1.heldObj.name))
			{
				ingredients.Add(ingredientContainer1.heldObj.name);
				ingredientContainer1.heldObj.tag = "Untagged";
				Collider collider = ingredientContainer1.heldObj.GetComponent<Collider>();
				ingredientContainer1.heldObj.GetComponent<Rigidbody>().isKinematic = true;
				Destroy(ingredientContainer1.joint);
				StartCoroutine(SuckObject(ingredientContainer1.heldObj));
				ingredientContainer1.heldObj = null;
			}
			else
			{
				// A rejected object is released with physics and a random horizontal push of up to
				// 50 on X and Z, then cleared from the container.
				Destroy(ingredientContainer1.joint);

				Collider collider = ingredientContainer1.heldObj.GetComponent<Collider>();
				collider.isTrigger = false;
				collider.enabled = true;
				ingredientContainer1.heldObj.transform.parent = null;
				Rigidbody rb = ingredientContainer1.heldObj.GetComponent<Rigidbody>();
				
				rb.AddForce(new Vector3(Random.Range(-50, 50), 0, Random.Range(-50, 50)));

				ingredientContainer1.heldObj = null;
			}
		}

		//Container 2
		if (ingredientContainer2.heldObj != null)
		{
			if (acceptedItems.Contains(ingredientContainer2.heldObj.name))
			{

				//check to not accept two of the same ingredient
				if (ingredients.Count > 0 && ingredients[0] == ingredientContainer2.heldObj.name)
				{

				}
				//accept
				else
				{
					ingredients.Add(ingredientContainer2.heldObj.name);
					ingredientContainer2.heldObj.tag = "Untagged";
					Collider collider = ingredientContainer2.heldObj.GetComponent<Collider>();
					ingredientContainer2.heldObj.GetComponent<Rigidbody>().isKinematic = true;
					Destroy(ingredientContainer2.joint);
					StartCoroutine(SuckObject(ingredientContainer2.heldObj));
					ingredientContainer2.heldObj = null;
				}
			}
			else
			{
				Destroy(ingredientContainer2.joint);

				Collider collider = ingredientContainer2.heldObj.GetComponent<Collider>();
				collider.isTrigger = false;
				collider.enabled = true;
				ingredientContainer2.heldObj.transform.parent = null;
				Rigidbody rb = ingredientContainer2.heldObj.GetComponent<Rigidbody>();

				rb.AddForce(new Vector3(Random.Range(-50, 50), 0, Random.Range(-50, 50)));

				ingredientContainer2.heldObj = null;
			}
		}
		
		//if ingredients >0
		if (ingredients.Count > 0)
		{
			//define what kind of shake it is
			DefineShake();
			animator.SetTrigger("Startup");
			StartCoroutine(SpawnCup());
			StartCoroutine(ChangeShakeColor());
			progressBarRenderer.enabled = true;

			mode = "working";
			// With workTimer at -1, nothing refreshes the bar until Work sets it to 20 on the next
			// physics step.
			workTimer = -1;
			timer = Settings.level.defaultShakeDispensingTime;
			

			audio.clip = startSound;
			audio.Play();
		}
	}
	
	IEnumerator SpawnCup()
	{
		yield return new WaitForSeconds(1f);
		animator.SetTrigger("SpawnCup");
	}
	
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1f);
		ingredientContainer1.enabled = true;
		ingredientContainer2.enabled = true;
	}

	IEnumerator ChangeShakeColor()
	{
		yield return new WaitForSeconds(0.25f);
		// The shake colour uses material slot 2 of the monitor renderer and the tank's main
		// material.
		Material shakeMaterial = shakeMonitorRenderer.materials[2];
		Material shakeMaterial2 = shakeTankRenderer.material;
		
		if (materialBlueberry)
		{
			shakeMaterial.SetFloat("_Blueberry", 1);
		}
		else
		{
			shakeMaterial.SetFloat("_Blueberry", 0);
		}
		
		if (materialBanana)
		{
			shakeMaterial.SetFloat("_Banana", 1);
		}
		else
		{
			shakeMaterial.SetFloat("_Banana", 0);
		}
		
		if (materialTwoOfThesame)
		{
			shakeMaterial.SetFloat("_Twoofthesame", 1);
		}
		else
		{
			shakeMaterial.SetFloat("_Twoofthesame", 0);
		}
		
		//shakeTank
		
		if (materialBlueberry)
		{
			shakeMaterial2.SetFloat("_Blueberry", 1);
		}
		else
		{
			shakeMaterial2.SetFloat("_Blueberry", 0);
		}
		
		if (materialBanana)
		{
			shakeMaterial2.SetFloat("_Banana", 1);
		}
		else
		{
			shakeMaterial2.SetFloat("_Banana", 0);
		}
		
		if (materialTwoOfThesame)
		{
			shakeMaterial2.SetFloat("_Twoofthesame", 1);
		}
		else
		{
			shakeMaterial2.SetFloat("_Twoofthesame", 0);
		}
		
		// _Progress climbs in 0.1 steps every 0.12 seconds until it passes 1, about ten steps.
		// After that, only the tank's _Progress2 fills, every 0.1 seconds.
		float i = 0;
		while (i <= 1)
		{
			i += 0.1f;
			shakeMaterial.SetFloat("_Progress", i);
			shakeMaterial2.SetFloat("_Progress", i);
			yield return new WaitForSeconds(0.12f);
		}

		i = 0;
		while (i <= 1)
		{
			i += 0.1f;
			shakeMaterial2.SetFloat("_Progress2", i);
			yield return new WaitForSeconds(0.1f);
		}
	}

	IEnumerator SuckObject(GameObject g)
	{
		// Eighteen steps raise the object by 0.008 times the step number, 1.224 units in total,
		// before it is destroyed.
		for (int i = 0; i < 18; i++)
		{
			yield return new WaitForSeconds(0.01f);
			g.transform.position += new Vector3(0, 0.008f * i, 0);
		}
		Destroy(g);
	}

	void DefineShake()
	{
		shakeIndex = 0;
		materialBlueberry = false;
		materialBanana = false;
		materialTwoOfThesame = false;

		if (ingredients[0] == string.Empty && ingredients[1] == string.Empty)
		{
			shakeIndex = 1;
		}

		// The pair checks run in order, so a later match overwrites an earlier one. For example,
		// blueberry with banana gives 3.
		if (ingredients.Contains("ingredient_blueberry") && ingredients.Contains("ingredient_strawberry"))
		{
			shakeIndex = 2;
			materialBlueberry = true;
		}

		if (ingredients.Contains("ingredient_blueberry") && ingredients.Contains("ingredient_banana"))
		{
			shakeIndex = 3;
			materialBlueberry = true;
			materialBanana = true;
		}

		if (ingredients.Contains("ingredient_strawberry") && ingredients.Contains("ingredient_banana"))
		{
			shakeIndex = 4;
			materialBanana = true;
		}
		
		//TWO OF THE SAME
		if (shakeIndex == 0 && ingredients.Contains("ingredient_strawberry"))
		{		
			shakeIndex = 7;
			materialTwoOfThesame = true;
		}
		
		if (shakeIndex == 0 && ingredients.Contains("ingredient_blueberry"))
		{		
			shakeIndex = 5;
			materialTwoOfThesame = true;
			materialBlueberry = true;
		}
		
		if (shakeIndex == 0 && ingredients.Contains("ingredient_banana"))
		{		
			shakeIndex = 6;
			materialTwoOfThesame = true;
			materialBanana = true;
		}
		
		//Puke shake
		if (ingredients.Contains("VomitBag_Used"))
		{
			shakeIndex = 8; //Puke shake
			materialTwoOfThesame = true;
			materialBanana = true;
		}
	
		
		
		spawned = true;

		
		//Spawning:	
		SpawnItem();
	}
	
	void FixedUpdate()
	{ 
		//shake spawn timer
		if(workTimer > 0)
		{
			// The bar shows the fraction of time used. With a dispensing time of 100 and timer at
			// 25, progress is 0.75.
			progressBarMaterial.SetFloat("_Progress", (Settings.level.defaultShakeDispensingTime-timer)/Settings.level.defaultShakeDispensingTime);
			workTimer--;
		}

		if (mode == "working")

			Work();
	}
	
	IEnumerator ReadySound()
	{
		yield return new WaitForSeconds(0.6f);
		audio.clip = readySound;
		audio.Play();
	}

	/// <summary>
	/// Called every physics step while working. It returns false on the step that finishes and sets
	/// mode to "ready" so FixedUpdate stops calling it.
	/// </summary>
	public bool Work ()
	{
		timer = timer - variableActivationTime;

		if (timer < 0)
		{
			// The bar is set to full before ResetWork restores timer for the next run, and the
			// ready sound follows 0.6 seconds later.
			progressBarMaterial.SetFloat("_Progress", 1);
			mode = "ready";
			ResetWork();
			StartCoroutine(ReadySound());
			ResetWork();
			return false;

		}
		else
		{
			workTimer = 20;
			return true;
		}
	}

	public void ItemCollected()
	{
		// Unless mode is "cooking", collecting the item returns the machine to "waiting" and
		// empties the bar.
		if (mode != "cooking")
		{
			mode = "waiting";
			spawnedItem = null;
			progressBarMaterial.SetFloat("_Progress", 0);
		}
	}

	public void SpawnItem()
	{
		spawnedItem = Instantiate(items[shakeIndex], spawnPoint.position, Quaternion.identity);
		spawnedItem.transform.parent = spawnPoint;
		// The spawn point's collider is enabled while an item sits there; Reset disables it again.
		spawnPoint.GetComponent<Collider>().enabled = true;
		spawnedItem.SendMessage("Setname");
		spawnedItem.SendMessage("GoToDefaultRotation");
		// Kinematic with its collider off, the item stays fixed at the spawn point until something
		// else takes it.
		spawnedItem.GetComponent<Rigidbody>().isKinematic = true;
		spawnedItem.GetComponent<Collider>().enabled = false;
		// Setting the parent keeps the world scale, so the prefab's local scale is applied again
		// afterwards.
		spawnedItem.transform.localScale = items[shakeIndex].transform.localScale;
		animator.SetTrigger("Ready");
		
	}

	/// <summary>
	/// Clears the run state, hides the bar, fires "Taken", and sets the shader progress on both
	/// shake materials back to 0.
	/// </summary>
	public void Reset ()
	{
		//flags
		spawned = false;
		progressBarMaterial.SetFloat("_Progress", 0);

		spawnedItem = null;
		mode = "waiting";
		progressBarRenderer.enabled = false;
		animator.SetTrigger("Taken");
		
		spawnPoint.GetComponent<Collider>().enabled = false;
		
		//material2
		Material shakeMaterial = shakeMonitorRenderer.materials[2];
		Material shakeMaterial2 = shakeTankRenderer.material;
		shakeMaterial.SetFloat("_Progress", 0);
		shakeMaterial2.SetFloat("_Progress", 0);
	}
}
