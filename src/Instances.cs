using UnityEngine;
using UnityEngine.AI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds references to instatiated objects and managers, deactivates gameobjects after the run has ended
/// </summary>
public class Instances: MonoBehaviour {

	public List<Transform> standingPositions = new List<Transform>();
	public List<Transform> playerPositions = new List<Transform>();
	public Vector3 cameraLocalPosAdjustment = new Vector3(0, 0, 0);  // used in Throwing for debugging
	public Vector3 cameraLocalRotAdjustment = new Vector3(0, 0, 0);
	public Sprite[] orderBars;
	public Sprite[] callButtons;

	/// to keep track if finished paradroppings lead to failed chain orders
	public List<Passenger> paradroppedPassengers = new List<Passenger>();
	public List<Luggage> droppedLuggage = new List<Luggage>();
	/// for the kid character boolean selection of things he can use
	public List<Transform> listForStuffForKidToUse = new List<Transform>();
	public GameObject planeRoof;
	public GameObject seatsParent;
	public List<PassengerSeat> listOfAvailableSeats = new List<PassengerSeat>();   // used to check if passenger spawns from Toilet
	public List<Collider> listOfAvailableSeatHolderColliders = new List<Collider>();   // used to check if passenger spawns from Toilet
	public List<float> listOfPassengerHappinessess = new List<float>();   


	public GameObject[] disableWhenLevelEnds;   // for mobibles and such

	/// for spawning identical objects to all hatches
	public List<Hatch> hatchIndex = new List<Hatch>();
	
/// <summary> At index 0 is always the previews of deadly objects, and arrays have to contain 1 extra item </summary>
	public Container[] itemTeleporterArray = new Container[8];
	public CharacterTeleport[] characterTeleporterArray = new CharacterTeleport[8];
	public List<GameObject> justTeleportedChars = new List<GameObject>();  // so that same character is not teleported to the same teleport

	public List<Luggage> luggages = new List<Luggage>();

	Control control;


	/// <summary> If passenger has a set seat (passenger with no ticket will not)</summary>
	public int passengersToSpawnAfterParadrop;

	/// <summary> For stopping a courutine </summary>
	System.Collections.IEnumerator clearTeleportAr;

	/// <summary> So that item does not stop at Toilet and get paradropped </summary>
	public Toilet toilet;

	public float topFliesOffDelay = 1.25f;  // delay before the top noice fades off
		

	Camera mainCam_Y;
	public Camera cam2_U;
	public Camera cam3_I;
	public Camera cam4_O;
	Camera selectedCamera;

	public List<SnakeBox> snakeBoxes = new List<SnakeBox>();

    /// <summary>
    /// Schedules itself again after each spawn until the run ends. The wait is a random whole
    /// number of seconds: for example, snakeFrequency (3.4, 7.6) gives 3 to 8.
    /// </summary>
    public IEnumerator WaitForSnake() {

		float snakeTime = Mathf.Round(Random.Range(Settings.level.snakeFrequency.x, Settings.level.snakeFrequency.y));
		Debug.Log("snake time "+snakeTime);
        yield return new WaitForSeconds(snakeTime);
		if(control.ended == false) {
			// snakeBoxes must not be empty here.
			int snakeSpawnBoxIndex = (int)Mathf.Round(Random.Range(0, snakeBoxes.Count));
        	snakeBoxes[snakeSpawnBoxIndex].SpawnSnake();
			StartCoroutine(WaitForSnake());
		}

    }

	/// <summary>
	/// Execute with delay ("WaitAndExecute" using DoDestroyFunc) - Defines when teleported characters start to teleport again
	/// </summary>
	public void ClearTeleportedChars () {
		// Restarting the coroutine means the list clears 0.1 s after the most recent call, not
		// after the first.
		if(clearTeleportAr != null)
			StopCoroutine(clearTeleportAr);
		clearTeleportAr = ClearTeleportedCharsIenum();
		StartCoroutine(clearTeleportAr);
	}



	/// <summary> Defines when teleported characters start to teleport again </summary>
	System.Collections.IEnumerator ClearTeleportedCharsIenum() {
		yield return new WaitForSeconds(0.1f);
		// A new list is assigned instead of clearing the old one, so the old list keeps its
		// contents.
		justTeleportedChars = new List<GameObject>();
	}


	System.Collections.IEnumerator TopFliesOfSound() 
    {
        yield return new WaitForSeconds(topFliesOffDelay);   
        control.planeObject.GetComponent<AudioSource>().volume = 0.5f;   
		control.planeObject.GetComponent<AudioSource>().Play();   
    }

	
	/// <summary>
	/// Checks once per second. While a seat is free, it waits 10 s, opens the toilet door, and half
	/// a second later spawns a passenger for the first free seat.
	/// </summary>
	System.Collections.IEnumerator SpawnPassengersFromToilet() {   // passengers will come out from the toilly when they cant find any other seats.
		while (control.ended == false) {

            yield return new WaitForSeconds(1f);    // Checks each second
			if (listOfAvailableSeats.Count > 0 && control.ended == false && toilet != null) {
				yield return new WaitForSeconds(10f);
				toilet.OpenDoor();
				yield return new WaitForSeconds(0.5f); 
				
                
                Passenger passsenger = SpawnPassengerToToilet();
				// Removing entries must come after SpawnPassengerToToilet, which reads index 0 of
				// both seat lists. The seat and collider lists must stay in step.
				listOfAvailableSeats.RemoveAt(0);
				listOfAvailableSeatHolderColliders.RemoveAt(0);
				if(listOfPassengerHappinessess.Count > 0) {
					listOfPassengerHappinessess.RemoveAt(0);

				}

				
			}
		}

	}

	Passenger SpawnPassengerToToilet() {
		Debug.Log("PassengerspawnedFromToilet");
		// Spawns one unit to the toilet's right, facing the same way, on layer 13.
		GameObject g = Instantiate(control.passengerPrefab, toilet.transform.position+toilet.transform.right, Quaternion.Euler(0, 90, 0));
		g.transform.forward = toilet.transform.right;
		g.layer = 13;
		g.SendMessage("SetSeat", listOfAvailableSeats[0]);
		
	
	  	Passenger passenger = g.GetComponent<Passenger>();
		if(listOfPassengerHappinessess.Count > 0) {
			// Reuses the first stored happiness value, if there is one. The coroutine then removes
			// that value.
			passenger.customerSatisfaction =  listOfPassengerHappinessess[0];
		}


		passenger.hasShownEmotion = true;
		passenger.justGotUp = false;
		passenger.passengerSeatHolderCollider = listOfAvailableSeatHolderColliders[0];
		passenger.passengerSeatHolderCollider.GetComponent<PassengerSeatHolder>().passenger = passenger;

		// The cast applies before the division, so 359 seconds left gives 10000 - 5 = 9995. Less
		// time left gives a higher number.
		g.GetComponent<NavMeshAgent>().avoidancePriority = 10000 - (int) control.timeLeft / 60;

        g.transform.parent = GameObject.FindGameObjectWithTag("PlaneModel").transform;


		passenger.SetForwardRotation();
		passenger.arrow = Instantiate(control.references.arrow, new Vector3(0, -2, 0), Quaternion.Euler(-90, 0, 0)).transform;
		passenger.arrow.parent = listOfAvailableSeats[0].transform;
		passenger.arrow.gameObject.SetActive(false);
		passenger.arrow.position = passenger.arrow.parent.position+new Vector3(0, 1, 0);
		passenger.spawnStanding = true;
		passenger.state = "notseated";
		passenger.StartCoroutine(passenger.GoBackToSeat());
		passenger.Initialize();
		passenger.startPos = listOfAvailableSeats[0].transform.position;
		
		passenger.StartCoroutine(passenger.DelayedAddToPassengers());


		if(control.references.showDebugText) {
			control.references.CalculateDebugScore();
		}
		return passenger;
	}



	/// <summary>
	/// control must be fetched before the coroutines start, since both read it.
	/// </summary>
	public void Awake() {
		control = Camera.main.GetComponent<Control>();
        StartCoroutine(SpawnPassengersFromToilet());
		StartCoroutine(TopFliesOfSound());
		
	}

	public void Start() {



		mainCam_Y = Camera.main;
		selectedCamera = mainCam_Y;
		if(cam2_U != null) {
			cam2_U.enabled = false;
		}
		if(cam3_I != null) {
			cam3_I.enabled = false;
		}
		if(cam4_O != null) {
			cam4_O.enabled = false;
		}
	}
	

	/// <summary>
	/// Searches if passenger seat is droppped, so that it will not be calculated as failed chain order
	/// </summary>
	public bool CheckIfPassengerLuggageDropped (Passenger p) {
		// Compares by reference with the luggage dropped since the hatch last closed.
		bool passengersLuggageDropped = false;

		foreach(Luggage luggage in droppedLuggage) {
			if(luggage == p.luggage) {
				passengersLuggageDropped = true;
				return passengersLuggageDropped;
			}
		}
		
		return passengersLuggageDropped;
	}


	/// <summary>
	/// For changing between cameras
	/// </summary>
	public void Update () {
		
		if(Input.GetKeyUp(KeyCode.Y)) {

			selectedCamera.enabled=false;
			mainCam_Y.enabled = true;
			selectedCamera = mainCam_Y;
		}
		if(Input.GetKeyUp(KeyCode.U) && cam2_U != null) {
			selectedCamera.enabled=false;
			cam2_U.enabled = true;
			selectedCamera = cam2_U;
		}
		if(Input.GetKeyUp(KeyCode.I) && cam3_I != null) {
			selectedCamera.enabled=false;
			cam3_I.enabled = true;
			selectedCamera = cam3_I;
		}
		if(Input.GetKeyUp(KeyCode.O) && cam4_O != null) {
			selectedCamera.enabled=false;
			cam4_O.enabled = true;
			selectedCamera = cam4_O;
		}
	}
}
