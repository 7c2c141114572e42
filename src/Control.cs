/*
 * Runs one flight level from setup to results. Awake loads the plane, level, camera, passengers
 * and player characters from Settings.level and Settings.metagame, scales the level's tuning by
 * player count, and leaves the game paused behind a loading screen until PlayButtonPressed. While
 * the turbulence button is in "waiting" mode, FixedUpdate counts down timers in fixed steps to
 * start orders, walkers, special-passenger actions and nausea. It also drives the level clock,
 * music changes and end transitions. When the clock reaches zero, LevelEnd and EndPointsCount
 * stage the results screen, count trash and stars, save progress and load the next scene.
 * ChangeScore is the single place where score and the star bars change, both during play and on
 * the results screen.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;

/// <summary>
/// Central MonoBehaviour for a level. It registers itself in Settings.level.control in Awake, owns
/// the passenger, walker and trash lists, and holds the score and star state that the end screen
/// reads.
/// </summary>
public class Control : MonoBehaviour {

	/// <summary>
	/// Optional rig whose children are collected into movieCameras in Awake and which is
	/// re-parented under the level object.
	/// </summary>
	public GameObject movieCameraRig;
	public List<GameObject> movieCameras = new List<GameObject>();
	private int currentMovieCamera = 0;
	/// <summary>
	/// Camera that UI elements such as order bubbles follow; starts as the main camera and is
	/// replaced by SetCharacterCam.
	/// </summary>
	public Transform currentCameraForUI;
	
	public GameObject workBarPrefab;
	public GameObject progressBarPrefab;
	
	public GameObject orderBubblePrefab;
	public GameObject reactionBubblePrefab;
	public GameObject passengerPrefab;

	public Sprite sadCustomerSprite;
	public Sprite happyCustomerSprite;
	public Sprite cleanUpSprite;
    public Sprite alarmSprite;
	

	public Material usedMaterial;

	public Sprite[] orderSprites;

	/// <summary>
	/// Reused buffer that Camera.CalculateFrustumCorners fills during the camera fitting in Awake.
	/// </summary>
	Vector3[] frustumCorners = new Vector3[4];

	public Transform[] starTransforms;
	public References references;

	public TextMeshProUGUI timerText;
	/// <summary>
	/// Level clock in fixed steps, copied from Settings.level.timeLeft. FixedUpdate subtracts 1 per
	/// step and shows 60 steps as one displayed second.
	/// </summary>
	public float timeLeft;
	[HideInInspector]
	public float score = 0f;
	public int starsCollected;

	public int trashCounter = 0;

	public bool seatBeltButtonPushed = false;

	/// <summary>
	/// Fixed steps until the next random nausea event. The large default means nausea never fires
	/// on its own unless Awake draws a delay from a non-zero nauseaEventInterval.
	/// </summary>
	float nextNauseaIn = 100000000;

	public float customerSatisfaction;

	/// <summary>
	/// The three order countdowns are in fixed steps. Awake overwrites the large and para values
	/// with the level's start times, and each Create*Order call redraws its own value from the
	/// level's min/max range.
	/// </summary>
	public float nextOrderIn = 150;
	public float nextLargeOrderIn = 1000;
	public float nextParaOrderIn = 600;

	/// <summary>
	/// Fixed steps until TriggerWalker runs; redrawn from walkingTriggerTime after each trigger.
	/// </summary>
	float nextWalkerIn;

	float nextSpecialPassengerActivationIn;

	/// <summary>
	/// Regular passengers seated in Awake. TriggerWalker shuffles this list in place, and LevelEnd
	/// appends the special passengers to it for the exit walk.
	/// </summary>
	public List<Passenger> passengers = new List<Passenger>();

	public List<Passenger> specialPassengers = new List<Passenger>();

	public List<CrewSeat> crewSeats = new List<CrewSeat>();

	[HideInInspector]
	public int currentMusicSource = 1;

	/// <summary>
	/// Counted only by the TriggerWalker overload that takes a passenger, not by the parameterless
	/// one, which tracks walkers in the walkers list.
	/// </summary>
	public int currentWalkerAmount = 0;
	
	public Material outlineMaterial;
	public GameObject steamPrefab;
	public GameObject trashParticlePrefab;
	public GameObject deathParticlePrefab;
	public GameObject trayPrefab;

	/// <summary>
	/// One slot per player position; a slot stays null when its Settings.metagame.playerSlots entry
	/// is -1.
	/// </summary>
	public GameObject[] players = new GameObject[4];

	public Shakes_Plane plane;

	public GameObject seatsParent;
	public UICanvas uiCanvas;
	private PassengerSeat[] passengerSeats;
	public int playeramount;

	public TurbulenceButton turbulenceButton;

	/// <summary>
	/// Trash still in the cabin. EndDropTrash takes items from the end of this list, and
	/// CountEndScoreFast charges one deduction per entry.
	/// </summary>
	public List<Transform> trashInPlane = new List<Transform>();

	/// <summary>
	/// Passengers started walking by TriggerWalker. Its size is compared against
	/// maxNumberOfNotSeatedPassengers to cap how many walk at once.
	/// </summary>
	public List<Passenger> walkers = new List<Passenger>();
	
	public Instances instances;

	public LevelEnd levelEnd;
	private Transform planeDoor;
	private GameObject airPortPrefab;

	public GameObject debugObject;

	public bool ended;

	public GameObject planeObject;

	/// <summary>
	/// Index into Settings.level.tiltingEvents for the next tilt. It wraps to 0 after the last
	/// event.
	/// </summary>
	private int tiltingIterator = 0;

	/// <summary>
	/// Number of trash items dropped onto the results screen that actually counted. A value of 0
	/// after the drop grants the no-trash flag.
	/// </summary>
	private int endTrashCount = 0;

	public TutorialPanel tutorialPanel;
	
	/// <summary>
	/// Markers in the plane prefab that bound the camera fitting in Awake. They are detached from
	/// the plane before use.
	/// </summary>
	private Transform frontCamLimit;
	private Transform backCamLimit;

	public Image fadeImage;

	/// <summary>
	/// In single-player mode, the first and second spawned characters. spCurrentChar starts as the
	/// one that received controls.
	/// </summary>
	public GameObject spChar1;
	public GameObject spChar2;
	public GameObject spCurrentChar;

	[HideInInspector]
	public AudioSource musicSource;
	public AudioSource musicSource2;

	private AudioSource starsAudioSource;
    public AudioSource planeAmbienceSource;

	private AudioSource announcementsAudioSource;
	[HideInInspector]
	public AudioSource ordersAudioSource;
	

	public Text scoreText;

	/// <summary>
	/// Local position and rotation of the three end-screen star holders, captured by SetEndStars.
	/// ChangeScore restores them after the level has ended.
	/// </summary>
	private Vector3[] starLocalPositions;
	private Vector3[] starLocalRotations;

	private GameObject levelObject;

	private bool startPulsePlayed = false;
	

	public GameObject loadingScreen;
	public GameObject loadingScreenBG;

	/// <summary>
	/// Builds the whole level before the first frame. It creates audio sources, loads the plane and
	/// level prefabs, applies quality settings, seats passengers, spawns players, scales tuning by
	/// player count and fits the camera, then pauses with timeScale 0 behind the loading screen.
	/// </summary>
	void Awake (){
		Application.targetFrameRate = 60;

		// A null level means the scene was entered without a level chosen, so a default level 17
		// is built together with localization and the input object.
		if (Settings.level == null) {
			Settings.languages = new Settings.Localization();
			
			Settings.level = new Settings.Level(17);

			Settings.metagame.lastPlayedLevel = 17;

			if (Settings.inControlObject == null) {
				Settings.inControlObject = Instantiate(Resources.Load<GameObject>("InControl/InControl"));
			}
		}
		
		Settings.level.control = this;

		musicSource = gameObject.AddComponent<AudioSource>();
		// Each source is routed to the first mixer group whose name matches "Music" or "Sound";
		// the lookup assumes that group exists.
		musicSource.outputAudioMixerGroup = references.audioMixer.FindMatchingGroups("Music")[0];
		musicSource.loop = true;
		
		musicSource2 = gameObject.AddComponent<AudioSource>();
		musicSource2.outputAudioMixerGroup = references.audioMixer.FindMatchingGroups("Music")[0];
		musicSource2.loop = true;

		// Per-level music replaces the default clips only when a slow-music name is set. The fast
		// and fastest names are loaded from the same settings without their own check.
		if (Settings.level.slowMusic != string.Empty) {
			references.baseMusic = Resources.Load<AudioClip>(Settings.level.slowMusic);
			references.under2mins = Resources.Load<AudioClip>(Settings.level.fastMusic);
			references.under1mins = Resources.Load<AudioClip>(Settings.level.fastestMusic);

			musicSource.volume = Settings.level.musicLevel;
			musicSource2.volume = Settings.level.musicLevel;
		}

		// The debug source exists only with debug buttons on. FixedUpdate checks it for null
		// before using it.
		if (Settings.metagame.debugButtonsOn == true) {
			debugAudioSource = gameObject.AddComponent<AudioSource>();
			debugAudioSource.outputAudioMixerGroup = references.audioMixer.FindMatchingGroups("Music")[0];
			debugAudioSource.loop = false;
		}

		starsAudioSource = gameObject.AddComponent<AudioSource>();
		starsAudioSource.outputAudioMixerGroup = references.audioMixer.FindMatchingGroups("Sound")[0];

		announcementsAudioSource = gameObject.AddComponent<AudioSource>();

		ordersAudioSource = gameObject.AddComponent<AudioSource>();
		ordersAudioSource.outputAudioMixerGroup = references.audioMixer.FindMatchingGroups("Sound")[0];

		GameObject loadingscreenObject;

			if (Settings.level.loadingScreen == string.Empty) {
				loadingscreenObject	= Instantiate (Resources.Load <GameObject>("LoadingScreens/loadingscreen1_NY"));		//can be issues with languages
			} else {
				loadingscreenObject	= Instantiate (Resources.Load <GameObject>("LoadingScreens/" + Settings.level.loadingScreen));		//can be issues with languages
			}

		// The loading screen is parented under loadingScreen, stretched with zero offsets and a
		// 5000-unit width, and made the first sibling so later siblings draw over it.
		loadingscreenObject.transform.parent = loadingScreen.transform;

		loadingscreenObject.GetComponent <RectTransform>().offsetMin = new Vector2(0, 0);
		loadingscreenObject.GetComponent <RectTransform>().offsetMax = new Vector2(0, 0);
		loadingscreenObject.GetComponent <RectTransform>().sizeDelta = new Vector2(5000, 0);
		loadingscreenObject.GetComponent <RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
		loadingscreenObject.GetComponent <RectTransform>().localScale = new Vector3(1, 1, 1);
		loadingscreenObject.transform.SetAsFirstSibling();


		planeObject = Instantiate(Resources.Load <GameObject>("Planes/" + Settings.level.planePrefabName));
		planeObject.transform.position = new Vector3(0,0,0);

		// The limits are looked up before the level is parented into the plane. Later they are
		// detached so moving the camera parent does not move them.
		frontCamLimit = planeObject.transform.Find("FrontCamLimit");
		backCamLimit = planeObject.transform.Find("BackCamLimit");


		levelObject = Instantiate (Resources.Load <GameObject>("Levels/" + Settings.level.levelPrefabName));

		levelObject.transform.parent = planeObject.transform;
		levelObject.transform.localPosition = new Vector3(0,0,0);

		// Quality level 1 turns post-processing off. Level 2 uses medium ambient-occlusion
		// samples, and every other level, including 0, uses high. The AO settings are copied out,
		// changed and assigned back to the profile.
		if (QualitySettings.GetQualityLevel() == 1) {
			Camera.main.GetComponent<PostProcessingBehaviour>().enabled = false;
		} else {
			Camera.main.GetComponent<PostProcessingBehaviour>().enabled = true;
			if (QualitySettings.GetQualityLevel() == 2) {
				AmbientOcclusionModel.Settings aoSettings = Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings;

				aoSettings.sampleCount = AmbientOcclusionModel.SampleCount.Medium;

				Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings = aoSettings;
			} else {
				AmbientOcclusionModel.Settings aoSettings = Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings;

				aoSettings.sampleCount = AmbientOcclusionModel.SampleCount.High;

				Camera.main.GetComponent<PostProcessingBehaviour>().profile.ambientOcclusion.settings = aoSettings;
			}
		}

		currentCameraForUI = Camera.main.transform;
		
		if (movieCameraRig != null) {
			for (int i = 0; i < movieCameraRig.transform.childCount; i++) {
				movieCameras.Add(movieCameraRig.transform.GetChild(i).gameObject);
			}

			movieCameraRig.transform.parent = levelObject.transform;
			movieCameraRig.transform.localPosition = new Vector3(0,0,0);
		}
		timeLeft = Settings.level.timeLeft;
		uiCanvas = GameObject.FindGameObjectWithTag("UICanvas").GetComponent<UICanvas>();

		fadeImage = uiCanvas.transform.Find("FadeMask").GetComponent<Image>();

		instances = levelObject.GetComponent<Instances>();
		// The level's Instances component can shift and rotate the camera by a per-level offset on
		// top of its scene placement.
		transform.position += instances.cameraLocalPosAdjustment;
        transform.eulerAngles += instances.cameraLocalRotAdjustment;
        
        
        LoadAnnouncements();

		announcementsAudioSource.volume = 1f;
		announcementsAudioSource.pitch = 0.95f;
		announcementsAudioSource.clip = references.startAnnouncement;

		levelEnd.LoadBackground();
		levelEnd.gameObject.SetActive (false);

		instances.planeRoof = planeObject.transform.Find("plane_top").gameObject;
		instances.planeRoof.SetActive (true);

		Settings.metagame.musicSource = musicSource;

		musicSource.clip = references.baseMusic;

		seatsParent = instances.seatsParent;
		// Every PassengerSeat under the seats parent is a candidate. Each seat is removed from
		// freeSeats once used, so no two passengers share a seat.
		passengerSeats = seatsParent.GetComponentsInChildren<PassengerSeat>();
		var freeSeats = passengerSeats.ToList();
		// Caps regular passengers so special passengers still find seats. For example, 20 seats
		// and 3 special passengers limit the regular count to 17, even if the level asks for 25.
		if (Settings.level.passengerCount > freeSeats.Count - Settings.level.specialPassengers.Count) {
			Settings.level.passengerCount = freeSeats.Count - Settings.level.specialPassengers.Count;
		}

		for (int i = 0; i < Settings.level.passengerCount; i++){

			// The integer overload of Random.Range excludes the upper bound, so rnd is always a
			// valid index into freeSeats.
			int rnd = (int) Mathf.Floor(UnityEngine.Random.Range(0, freeSeats.Count));
			GameObject passenger_instance = Instantiate(passengerPrefab, freeSeats[rnd].transform.position,  Quaternion.Euler(0, 90, 0));
			passenger_instance.SendMessage("SetSeat", freeSeats[rnd]);
			passenger_instance.transform.forward = freeSeats[rnd].transform.right;
			Passenger psg = passenger_instance.GetComponent<Passenger>();
			// A seat-holder object is spawned just below each passenger, linked back to the
			// passenger and parented to the seat so it stays with the seat rather than the
			// passenger.
			psg.passengerSeatHolderCollider = Instantiate<PassengerSeatHolder>(references.passengerSeatHolder, psg.transform.position + new Vector3(0, -0.35f, 0), Quaternion.Euler(-90, 0, 0)).GetComponent<Collider>();
			psg.passengerSeatHolderCollider.GetComponent<PassengerSeatHolder>().passenger = psg;
			psg.passengerSeatHolderCollider.transform.parent = psg.passengerSeat.transform;

			// Each passenger gets a distinct NavMesh avoidance priority starting at 10. Special
			// passengers reuse the same 10-based numbering.
			passenger_instance.GetComponent<UnityEngine.AI.NavMeshAgent>().avoidancePriority = i + 10;
			passengers.Add(psg);
			passengers[passengers.Count-1].SetForwardRotation();
			// A hidden arrow is created for each passenger, parented to the seat and placed one
			// unit above it.
			passengers[passengers.Count-1].arrow = Instantiate(references.arrow, new Vector3(0, -0.45f, 0), Quaternion.Euler(-90, 0, 0)).transform;
			passengers[passengers.Count-1].arrow.parent = freeSeats[rnd].transform;
			passengers[passengers.Count-1].arrow.gameObject.SetActive(false);
			passengers[passengers.Count-1].arrow.position = passengers[passengers.Count-1].arrow.parent.position + new Vector3(0, 1, 0);
			freeSeats.RemoveAt(rnd);
		}

		List<Passenger.PassengerType> specialPassgenerss = Settings.level.specialPassengers;

		for (int i = 0; i < specialPassgenerss.Count; i++){

			int rnd = (int) Mathf.Floor(UnityEngine.Random.Range(0, freeSeats.Count));

			// Special passengers are instantiated by type through GetSpecialPassengerPrefab and
			// then placed on a random remaining seat in the same way as regular ones.
			GameObject passenger_instance = GetSpecialPassengerPrefab(specialPassgenerss[i]);

			passenger_instance.transform.position = freeSeats[rnd].transform.position;
			passenger_instance.transform.forward = freeSeats[rnd].transform.right;

			passenger_instance.SendMessage("SetSeat", freeSeats[rnd]);

			Passenger psg = passenger_instance.GetComponent<Passenger>();
			psg.passengerSeatHolderCollider = Instantiate<PassengerSeatHolder>(references.passengerSeatHolder, psg.transform.position + new Vector3(0, -0.45f, 0), Quaternion.Euler(-90, 0, 0)).GetComponent<Collider>();
			psg.passengerSeatHolderCollider.GetComponent<PassengerSeatHolder>().passenger = psg;
			psg.passengerSeatHolderCollider.transform.parent = psg.passengerSeat.transform;


			psg.passengerType = specialPassgenerss[i];
			

			passenger_instance.GetComponent<UnityEngine.AI.NavMeshAgent>().avoidancePriority = i + 10;
			specialPassengers.Add(psg);
			// Special passengers are parented to the object tagged PlaneModel. Regular passengers
			// keep no parent here.
			passenger_instance.transform.parent = GameObject.FindGameObjectWithTag("PlaneModel").transform;

			specialPassengers[specialPassengers.Count-1].SetForwardRotation();
			specialPassengers[specialPassengers.Count-1].arrow = Instantiate(references.arrow, new Vector3(0, 0, 0), Quaternion.Euler(-90, 0, 0)).transform;
			specialPassengers[specialPassengers.Count-1].arrow.parent = freeSeats[rnd].transform;
			specialPassengers[specialPassengers.Count-1].arrow.gameObject.SetActive(false);
			specialPassengers[specialPassengers.Count-1].arrow.position = specialPassengers[specialPassengers.Count-1].arrow.parent.position + new Vector3(0, 1, 0);
			freeSeats.RemoveAt(rnd);
		}
		// Reseeds Unity's random generator from the clock. The seating above is done before this,
		// with the generator's earlier state.
		UnityEngine.Random.seed = (int) System.DateTime.Now.Ticks;

		// The first walker and special-passenger delays are drawn between the x and y of the
		// level's trigger-time ranges.
		nextWalkerIn = UnityEngine.Random.Range(Settings.level.walkingTriggerTime.x, Settings.level.walkingTriggerTime.y);


		// SPECIAL PASSENGERS:

		nextSpecialPassengerActivationIn = UnityEngine.Random.Range (Settings.level.specialPassengerTriggerTime.x, Settings.level.specialPassengerTriggerTime.y);

		if (Settings.level.nauseaEventInterval.x != 0) {
			// The first nausea delay is drawn here, before the per-player scaling of
			// nauseaEventInterval further down. Only delays drawn later in FixedUpdate use the
			// scaled interval.
			nextNauseaIn = UnityEngine.Random.Range(Settings.level.nauseaEventInterval.x, Settings.level.nauseaEventInterval.y);
		}

		// Single player mode

		if (Settings.metagame.singlePlayer != -1) {

			// In single-player mode the turbulence alarm time is scaled by a level multiplier, and
			// only one player is counted for tuning.
			Settings.level.turbulenceAlarmTime = Settings.level.turbulenceAlarmTime * Settings.level.turbulenceAlarmTimeMultiplierInSinglerPlayer;

			playeramount = 1;

			bool firstCharAdded = false;
			ControlSet controlSetSingle = null;

			// The first filled slot gets the control set chosen for single player. Any later
			// filled slot shares that control set but has its Throwing disabled and a higher drag
			// through RemoveControls.
			for (int i = 0; i <= 3; i++) {
				if (Settings.metagame.playerSlots[i] != -1) {
					GameObject player_instance = Instantiate(Resources.Load <GameObject>("Characters/" + Settings.metagame.charactersSelected[i]));
					player_instance.transform.position = instances.playerPositions[i].position;
					players[i] = player_instance;

					if (firstCharAdded == false) {
						SetControls(player_instance, Settings.metagame.singlePlayer);
						spChar1 = player_instance;
						firstCharAdded = true;
						spCurrentChar = player_instance;
						controlSetSingle = player_instance.GetComponent<PlayerMove>().controlSet;
					} else {
						spChar2 = player_instance;
						player_instance.GetComponent<PlayerMove>().controlSet = controlSetSingle;
						RemoveControls(player_instance);
					}
				}
			}

		}

		// Multy player mode:

		else {

			// In multiplayer, every filled slot spawns its selected character at the matching
			// level position, counts toward playeramount and uses its own slot's control set.
			for (int i = 0; i <= 3; i++) {
				if (Settings.metagame.playerSlots[i] != -1) {
					GameObject player_instance = Instantiate(Resources.Load <GameObject>("Characters/" + Settings.metagame.charactersSelected[i]));
					player_instance.transform.position = instances.playerPositions[i].position;
					players[i] = player_instance;
					playeramount++;

					SetControls(player_instance, Settings.metagame.playerSlots[i]);
				}
			}
		}

		// Settings.level is changed in place once per player, so these scalings stack. With 2
		// players, order multiplier 0.8 and twoPlayerBump 0.1, a small-order range of (300, 600)
		// becomes (210, 420). Star limits are multiplied twice by the per-player multiplier, and
		// snakeFrequency is multiplied by 0.9 twice, giving 0.81.
		for (int i = 1; i <= playeramount; i++) {

			float additionalValue = 0;

			if (i == 2) {
				additionalValue = Settings.level.twoPlayerBump;
			}

			// The first player never changes order timing. Each extra player multiplies all three
			// order ranges, and only the second player's step subtracts twoPlayerBump from the
			// multiplier.
			if (i > 1) {

				Settings.level.timeBetweenOrdersMinMax = new Vector2 ( Settings.level.timeBetweenOrdersMinMax.x * (Settings.level.newOrdersTimeMultiplierPerPlayerAfterOne - additionalValue), 
																	   Settings.level.timeBetweenOrdersMinMax.y * (Settings.level.newOrdersTimeMultiplierPerPlayerAfterOne - additionalValue));
				
				Settings.level.timeBetweenLargeOrdersMinMax = new Vector2 ( Settings.level.timeBetweenLargeOrdersMinMax.x * (Settings.level.newLargeOrdersTimeMultiplierPerPlayerAfterOne - additionalValue),
																			Settings.level.timeBetweenLargeOrdersMinMax.y * (Settings.level.newLargeOrdersTimeMultiplierPerPlayerAfterOne - additionalValue));

				Settings.level.timeBetweenParaOrdersMinMax = new Vector2 ( Settings.level.timeBetweenParaOrdersMinMax.x * (Settings.level.newParaOrdersTimeMultiplierPerPlayerAfterOne - additionalValue),
																		   Settings.level.timeBetweenParaOrdersMinMax.y * (Settings.level.newParaOrdersTimeMultiplierPerPlayerAfterOne - additionalValue));
				
			}
			if (playeramount != 1) {
				// 	Adjust score when more than one player

                Settings.level.nauseaEventInterval = new Vector2(Settings.level.nauseaEventInterval.x * Settings.level.vomitTimeMultiplierPerPlayerAfterOne,
                                                                 Settings.level.nauseaEventInterval.y * Settings.level.vomitTimeMultiplierPerPlayerAfterOne);

				Settings.level.starLimits[0] = Settings.level.starLimits[0] * Settings.level.starScoreMultiplierPerPlayerAfterOne;
				Settings.level.starLimits[1] = Settings.level.starLimits[1] * Settings.level.starScoreMultiplierPerPlayerAfterOne;
				Settings.level.starLimits[2] = Settings.level.starLimits[2] * Settings.level.starScoreMultiplierPerPlayerAfterOne;


			} else {	// if only one player

                // The nausea interval is scaled by the same multiplier in both branches. Only the
                // star-limit multiplier differs with a single player, where the loop runs exactly
                // once.
                Settings.level.nauseaEventInterval = new Vector2(Settings.level.nauseaEventInterval.x * Settings.level.vomitTimeMultiplierPerPlayerAfterOne,
                                                                 Settings.level.nauseaEventInterval.y * Settings.level.vomitTimeMultiplierPerPlayerAfterOne);

				Settings.level.starLimits[0] = Settings.level.starLimits[0] * Settings.level.starScoreMultiplierWithOnePlayer;
				Settings.level.starLimits[1] = Settings.level.starLimits[1] * Settings.level.starScoreMultiplierWithOnePlayer;
				Settings.level.starLimits[2] = Settings.level.starLimits[2] * Settings.level.starScoreMultiplierWithOnePlayer;
			}
			
			Settings.level.snakeFrequency = new Vector2(Settings.level.snakeFrequency.x * 0.9f,
											Settings.level.snakeFrequency.y * 0.9f);

		}

		if (Settings.metagame.debugButtonsOn == true) {
			references.exponentialDebugTest.text = "Exp: " + Settings.level.exponential + " Bump: " + Settings.level.twoPlayerBump + " Scr: " + Settings.level.starScoreMultiplierPerPlayerAfterOne + 
													" order: " + Settings.level.newOrdersTimeMultiplierPerPlayerAfterOne;


		}

		// Increase the number of NSP if more than one player

		if (playeramount > 1) {
			// Allows one more simultaneous walker with 2 players and two more with 3 or 4.
			Settings.level.maxNumberOfNotSeatedPassengers += 1;

			if (playeramount > 2) {
				Settings.level.maxNumberOfNotSeatedPassengers += 1;
			}
		}

		// Set time to start big and para orders:

		nextLargeOrderIn = Settings.level.largeOrderStartTime;
		nextParaOrderIn = Settings.level.paraOrderStartTime;


		// Move camera

		frontCamLimit.parent = null;
		backCamLimit.parent = null;

		// The camera parent is centred on x halfway between the two limits. For example, limits at
		// x = -10 and 6 give a distance of 16 and a centre of -2.
		float distance = frontCamLimit.position.x - backCamLimit.position.x;

		transform.parent.position = new Vector3((backCamLimit.position.x + (distance / 2)), transform.parent.position.y, transform.parent.position.z);

		Camera cam = GetComponent<Camera>();

		cam.CalculateFrustumCorners (
			new Rect (0, 0, 1, 1),
			Vector3.Distance (planeObject.transform.position, transform.position),
			Camera.MonoOrStereoscopicEye.Mono,
			frustumCorners);

		bool repositioning = true;

		int k = 0;
		
		// Steps the camera one unit back along its forward axis and recalculates the frustum
		// corners until the transformed corners no longer cross the limit markers. It is capped at
		// 200 steps so the loop always ends.
		while (repositioning == true && k < 200)  {
			k++;

			if (cam.transform.TransformVector(frustumCorners[2]).x > backCamLimit.position.x || cam.transform.TransformVector(frustumCorners[1]).x < frontCamLimit.position.x) {
				

				Vector3 moveVector = (transform.position - planeObject.transform.position).normalized;

				float newDist = Vector3.Distance (planeObject.transform.position, transform.position);

				transform.Translate (transform.forward * (-1f), Space.World);

				cam.CalculateFrustumCorners (
					new Rect (0, 0, 1, 1),
					newDist,
					Camera.MonoOrStereoscopicEye.Mono,
					frustumCorners);
			} else {
				repositioning = false;
			}
		}

		// Raises the camera by the ascent height so Intro can bring it down again. The pause below
		// also keeps WaitForSeconds-based coroutines from advancing until play starts.
		transform.position += new Vector3(0, Settings.metagame.planeAscentHeight, 0);

		fadeImage.transform.SetAsLastSibling();
		Time.timeScale = 0f;
		loadingScreen.SetActive (true);
		loadingScreenBG.SetActive (true);


	}

	/// <summary>
	/// Called when play starts from the loading screen. It restores time, starts music and
	/// ambience, hides the loading screen and fades, then shows any tutorials not yet seen.
	/// </summary>
	public void PlayButtonPressed() {
		Time.timeScale = 1f;
		musicSource.Play ();
		planeAmbienceSource.Play ();
		loadingScreen.SetActive (false);
		loadingScreenBG.SetActive (false);

		StartCoroutine(Fade(1.5f, true));
	}

	/// <summary>
	/// Picks a random luggage spawn that is either empty or whose luggage has been moved more than
	/// one unit away from it. If no spawn qualifies, the passenger gets no luggage.
	/// </summary>
	public void AddLuggage(Passenger p) {

		if (Settings.level.useLuggage == false) {
			return;
		}

		var freeSpawn = references.luggageSpawns.OrderBy(i => UnityEngine.Random.value).ToList();
		for (int i = 0; i < freeSpawn.Count; i++) {
			if (freeSpawn[i].spawnedLuggage == null) {
				SpawnLuggage(p, freeSpawn[i]);
				break;
			} else if (Vector3.Distance(freeSpawn[i].spawnedLuggage.position, freeSpawn[i].transform.position) > 1) {
				SpawnLuggage(p, freeSpawn[i]);
				break;
			}
		}

	}

	private void SpawnLuggage(Passenger p, LuggageSpawn l) {
		// The integer Random.Range excludes Count, so the rounded index stays within the prefab
		// list.
		GameObject luggage = references.luggagePrefabs [(int) Mathf.Round(UnityEngine.Random.Range (0, references.luggagePrefabs.Count))];
		GameObject luggageInstance = Instantiate(luggage, l.luggagePoint.position, Quaternion.identity);
		// Luggage takes the spawn's rotation plus a yaw equal to the luggage point's yaw and a
		// random variation. For example, a spawn at 0, a point at 90 and a variation of (-10, 10)
		// give a yaw between 80 and 100.
		luggageInstance.transform.eulerAngles = l.transform.eulerAngles + new Vector3(0f , l.luggagePoint.transform.eulerAngles.y + UnityEngine.Random.Range (Settings.level.luggageRotationVariation.x, Settings.level.luggageRotationVariation.y), 0f);

		Luggage luggageScript = luggageInstance.GetComponent<Luggage>();
		
		// Marking the spawn as occupied makes AddLuggage skip it until this luggage moves more
		// than one unit away.
		l.spawnedLuggage = luggageInstance.transform;
		
		luggageScript.passenger = p;
		p.luggage = luggageScript;

		luggageScript.name = "Luggage";
		luggageScript.callServiceText = p.passengerSeat.seatIdentifier;
		instances.luggages.Add(luggageScript);

		// Luggage call service icon
		luggageScript.call_service = Instantiate(references.luggageIdentifierPrefab, new Vector3(0,0,0), Quaternion.Euler(-45, 0, 0)).GetComponent<RectTransform>();
		luggageScript.call_service.SetParent(GameObject.FindGameObjectWithTag("InGameCanvas").transform);
		luggageScript.call_service.localScale = new Vector3(1,1,1);
		luggageScript.call_service.position = luggageScript.transform.position + new Vector3(0, 1, 0);
		
		luggageScript.call_service.transform.GetChild(0).GetComponent<Text>().text = luggageScript.passenger.passengerSeat.seatIdentifier;
		luggageScript.call_service.gameObject.SetActive(false);

		luggageScript.call_service.gameObject.GetComponent<CallServiceFollow>().SetFollow(luggageScript.transform);

	}

	/// <summary>
	/// After 3 seconds, lowers the announcement volume by 0.001 per frame; from volume 1 this takes
	/// about 1000 frames.
	/// </summary>
	private IEnumerator FadeOutAnnouncement(){

		yield return new WaitForSeconds(3f);

		while (announcementsAudioSource.volume > 0) {
			announcementsAudioSource.volume = announcementsAudioSource.volume - 0.001f;

			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Gives a character input from the control set in the given slot. Movement is re-enabled only
	/// when the character is neither in box mode nor sitting in a crew seat, so a seated or boxed
	/// character stays still.
	/// </summary>
	public void SetControls (GameObject character, int slot) {
		Throwing tro = character.GetComponent<Throwing>();
		PlayerMove pm = character.GetComponent<PlayerMove>();

		tro.gameObject.GetComponent<Rigidbody> ().drag = 0;
		
		tro.enabled = true;

		if (tro.boxModeHostess == false && tro.crewSeat == null) {
			pm.enabled = true;
		}

		pm.controlSet = Settings.metagame.controlSets[slot];
		tro.controlSet = Settings.metagame.controlSets[slot];
	}

	/// <summary>
	/// Drag 5 slows the passive character's rigidbody, and disabling Throwing stops it from picking
	/// up items.
	/// </summary>
	public void RemoveControls (GameObject character) {		// Used in single player mode so that passive game player does not controll the active character
		Throwing tro = character.GetComponent<Throwing>();
		PlayerMove pm = character.GetComponent<PlayerMove>();

		tro.gameObject.GetComponent<Rigidbody> ().drag = 5;
		
		tro.enabled = false;
	}

	/// <summary>
	/// Tilting runs only when the level lists tilt events. Luggage is spawned for regular
	/// passengers only, because special passengers are not in this list.
	/// </summary>
	void Start () {
		if (Settings.level.tiltingEvents.Count > 0) {
			StartCoroutine (TiltingSystem ());
		}
		
		foreach (Passenger p in passengers) {
			AddLuggage(p);
		}
		
		StartCoroutine (Intro ());

	}

	/// <summary>
	/// Lowers the camera by the ascent height added in Awake, with SmoothDamp, until it is within
	/// 0.5 units of the target. WaitForSeconds uses scaled time, so the descent only progresses
	/// after play starts.
	/// </summary>
	private IEnumerator Intro() {

		float smoothTime = 1.0f;
		float elapsedTime = 0f;
		
		Vector3 velocity = Vector3.zero;
        Vector3 target = transform.position - new Vector3(0, Settings.metagame.planeAscentHeight, 0);

        while (Vector3.Distance(transform.position, target) > 0.5f){
			elapsedTime += 0.01f;

			transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime);

			yield return new WaitForSeconds(0.01f);
		}

	}

	/// <summary>
	/// Raises the camera by the ascent height at 5 units per second of game time, so a height of 10
	/// takes about 2 seconds. Passenger audio is muted first.
	/// </summary>
	private IEnumerator Outro() {

		float smoothTime = 2.0f;
		float elapsedTime = 0f;
		
		Vector3 velocity = Vector3.zero;
        Vector3 target = transform.position + new Vector3(0, Settings.metagame.planeAscentHeight, 0);

		Vector3 startPos = transform.position;
		float startTime = Time.time;

		float journeyLength = Vector3.Distance(transform.position, target);


		foreach (Passenger p in passengers) {
			p.audioSource.volume = 0;
		}
				
        while (Vector3.Distance(transform.position, target) > 0.5f){

			float distCovered = (Time.time - startTime) * 5f;
			float fractionOfJourney = distCovered / journeyLength;
			transform.position = Vector3.Lerp(startPos, target, fractionOfJourney);

			yield return new WaitForSeconds(0.01f);
		}

	}

    /// <summary>
    /// Smooths the frame time by averaging the previous value with the latest delta. For example,
    /// 0.02 and 0.016 give 0.018, or about 55.6 fps.
    /// </summary>
    private void CalculateFPS()
    {
        deltaTime += Time.deltaTime;
        deltaTime /= 2f;
        fps = 1.0f / deltaTime;
    }

	/// <summary>
	/// Handles the pause menus and debug keys. Each menu key does nothing while another panel is
	/// open, and F2 and Escape do nothing after the level has ended.
	/// </summary>
	void Update() {
        if (Time.timeScale != 0)
        {
            CalculateFPS();
        }
		if (Input.GetKeyUp (KeyCode.F2) == true){
			if (ended != true) {
				if (tutorialPanel.gameObject.activeSelf != true) {
					if (references.exitPrompt.activeSelf == false) {

						if (references.settingsPanel.activeSelf == true) { 		// Unpause
							Time.timeScale = 1f;
							// Closing the settings panel saves both volume levels under keys
							// suffixed with the save slot.
							FileBasedPrefs.SetFloat("MusicVolume_"+Settings.metagame.saveSlot, Settings.metagame.musicVolume);
							FileBasedPrefs.SetFloat("SoundVolume_"+Settings.metagame.saveSlot, Settings.metagame.soundVolume);
							references.settingsPanel.SetActive (false);
						}

						else if (Time.timeScale != 0) { 		// Pause

							Time.timeScale = 0f;

							references.settingsPanel.SetActive (true);

						}
					}
				}
			}	
		}	

		if (Input.GetKeyUp (KeyCode.Escape) == true){							// EXIT TO MAIN MENU
			if (ended != true) {

				if (references.settingsPanel.activeSelf != true && tutorialPanel.gameObject.activeSelf != true) {
					if (references.exitPrompt.activeSelf == true) { 		// Unpause
						Time.timeScale = 1f;
						references.exitPrompt.SetActive(false);
					}

					else if (Time.timeScale != 0) { 		// Pause
						Time.timeScale = 0f;
						references.exitPrompt.SetActive(true);
					}
				}
			}	
		}	

		if (Input.GetKeyUp (KeyCode.F1) == true) {		// Tutorial Screen
			if (references.exitPrompt.activeSelf != true) {
				if (tutorialPanel.gameObject.activeSelf != true) {
					if (references.settingsPanel.gameObject.activeSelf != true) {
						int pageToOpen = 0;

						// F1 reopens the most recently shown tutorial. Otherwise it opens the last
						// tutorial listed for the level, or page 0 when neither list has entries.
						if (Settings.metagame.shownTutorials.Count > 0) {
							pageToOpen = Settings.metagame.shownTutorials[Settings.metagame.shownTutorials.Count - 1];
							ShowTutorial(pageToOpen, true);
						} else {
							if (Settings.level.showTutorials.Count > 0) {
								pageToOpen = Settings.level.showTutorials[Settings.level.showTutorials.Count - 1];
							}
							ShowTutorial(pageToOpen, true);
						}
					}
				}
			}
		}

		// DEBUG BUTTONS:

		if (Settings.metagame.debugButtonsOn == true) {

			if (Input.GetKeyUp (KeyCode.Alpha1) == true){
				TriggerWalker();
			}
			if (Input.GetKeyUp (KeyCode.Alpha7) == true){
				// Debug shortcuts add a score without the level multiplier, set to 90%, 99% or
				// 105% of a star limit, to test star transitions.
				ChangeScore(Settings.level.starLimits[0] * 0.9f, false);
				Debug.Log ("1 star limit " + Settings.level.starLimits[1]);
			}
			if (Input.GetKeyUp (KeyCode.Alpha8) == true){
				ChangeScore(Settings.level.starLimits[1] * 0.99f, false);
				Debug.Log ("star score " + Settings.level.starLimits[1] * 0.99f);
				Debug.Log ("2 star limit " + Settings.level.starLimits[1]);
			}
			if (Input.GetKeyUp (KeyCode.Alpha9) == true){
				ChangeScore(Settings.level.starLimits[2] * 1.05f, false);
			}
			if (Input.GetKeyUp (KeyCode.Alpha2) == true){	// END LEVEL
				// Jumps the clock close to the end. The check at 35 still starts the fade, but the
				// outro at 120 has already been skipped.
				timeLeft = 100;
			}
			
			if (Input.GetKeyUp (KeyCode.Alpha3) == true){	// Add Nausea Event
				nextNauseaIn = 100;
			}

			if (Input.GetKeyUp (KeyCode.Alpha4) == true){	// Trigger Turbulence Over + Random Nausea
				turbulenceButton.timeLeft = 100;
			}

			// Trigger all emotions

			if (Input.GetKeyUp (KeyCode.Alpha5) == true){

				foreach (Passenger p in passengers) {
					p.hasShownEmotion = true;

					p.customerSatisfaction = UnityEngine.Random.Range(0.7F, 1.1F);
				}


			}
		}
	}

	/// <summary>
	/// Points every player's movement and every passenger's order bubble at the given camera, and
	/// tells the bubbles whether movie mode is on.
	/// </summary>
	private void SetCharacterCam (Transform cam, bool movieMode = false) {
	
		
		foreach (GameObject player in players) {
			if (player != null) {
				player.GetComponent<PlayerMove>().mainCam = cam;
			}
		}

		foreach (Passenger p in passengers) {
			OrderUIFollow innerOrderUIContainers = p.orderBubble.gameObject.GetComponent<OrderUIFollow>();
			innerOrderUIContainers.cameraTarget = cam;
			if (movieMode == true) {
				innerOrderUIContainers.movieMode = true;
			} else {
				innerOrderUIContainers.movieMode = false;
			}
		}

		currentCameraForUI = cam;
	}

	/// <summary>
	/// Opens the tutorial panel at the given page. -1 opens page 0, and userInitiated is passed on
	/// to the panel.
	/// </summary>
	public void ShowTutorial(int page, bool userInitiated = false) {
		tutorialPanel.userInitiated = userInitiated;

		tutorialPanel.gameObject.SetActive(true);

		if (page != -1) {
			tutorialPanel.SelectPage(page, false);
		} else {
			tutorialPanel.SelectPage(0, false);
		}

	}

	/// <summary>
	/// Waits the current event's seconds and asks the plane to tilt in the named direction. It
	/// advances to the next event only when TiltPlane returns true, otherwise it retries the same
	/// event after another wait. It then restarts itself, and stops once ended is set.
	/// </summary>
	IEnumerator TiltingSystem() {
		if (ended == false) {
			
			KeyValuePair<string, float> kvp = Settings.level.tiltingEvents.ElementAt(tiltingIterator);

			yield return new WaitForSeconds(kvp.Value);

			bool result = plane.TiltPlane(kvp.Key);
			if (result == true) {
				tiltingIterator += 1;

				if (tiltingIterator == Settings.level.tiltingEvents.Count) {
					tiltingIterator = 0;
				}
			}

			StartCoroutine(TiltingSystem ());
		}

	}

	/// <summary>
	/// Fades the mask in over 0.5 seconds of game time: 50 steps of 0.025 alpha each, with alpha
	/// then forced to 1.
	/// </summary>
	IEnumerator LevelEndFade() {
		float elapsedTime = 0f;

		float time = 0.5f;
		float perIteration = 0.025f;

		float alpha = 0;

		fadeImage.gameObject.SetActive(true);
		

		while (elapsedTime < time) {
			elapsedTime += 0.01f;
			alpha += perIteration;

			fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, alpha);
			yield return new WaitForSeconds(0.01f);
		}

		fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1);

	}

	/// <summary>
	/// Fades the mask in if its alpha is exactly 0, otherwise fades it out. It takes 100 × time
	/// steps of 0.01 s, each changing alpha by time/100. For example, time 2 changes alpha by 0.02
	/// per step for 200 steps, and alpha ends forced to 1 or to 0.
	/// </summary>
	IEnumerator Fade(float time, bool tutorial = false) {
		float elapsedTime = 0f;

		float perIteration = time/100;

		fadeImage.gameObject.SetActive(true);

		if (fadeImage.color.a == 0) {
			float alpha = 0;

			while (elapsedTime < time) {
				elapsedTime += 0.01f;
				alpha += perIteration;

				fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, alpha);
				yield return new WaitForSeconds(0.01f);
			}
			fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1);
		} else {
			while (elapsedTime < time) {
				elapsedTime += 0.01f;

				fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, fadeImage.color.a - perIteration);
				yield return new WaitForSeconds(0.01f);
			}
			fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 0);
			fadeImage.gameObject.SetActive(false);
		}


		// Shows each of the level's tutorials not yet recorded as shown and records it. After each
		// entry the coroutine holds while timeScale is 0, so tutorials appear one after another.
		if (tutorial == true) {
			if (Settings.level.showTutorials.Count > 0) { 
				foreach(int i in Settings.level.showTutorials)
				{
					if (Settings.metagame.shownTutorials.Contains(i) == false) {
						ShowTutorial(i);
						Settings.metagame.shownTutorials.Add(i);
					}

					while (Time.timeScale == 0) {
						yield return new WaitForSeconds(0.05f);
					}
				}
			}
		} 

		// Clears the tutorial panel's own fade mask, using this mask's colour with alpha 0.
		tutorialPanel.fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 0);
		tutorialPanel.fadeImage.gameObject.SetActive(false);
	}

	/// <summary>
	/// Adds to the score, scaled by the level's multiplier unless multiplier is false. It clamps
	/// the score to between 0 and just above the third star limit, then recomputes every star bar,
	/// starsCollected, the star sounds and the pulse animation.
	/// </summary>
	public void ChangeScore(float value, bool multiplier = true) {
		
		if (multiplier == true) {
			score += value * Settings.level.scoreMultiplier;
		} else {
			score += value;
		}

		bool addOn = true;

		if (value < 0) {
			addOn = false;
		}
		
		
		if (score < 0) {
			score = 0;
		}

		// Above the top limit the score is pinned 0.1 past it, so the third bar stays full without
		// the score growing further.
		if (score > Settings.level.starLimits[2]) {
			score = Settings.level.starLimits[2] + 0.1f;
		}

		int starPulse = -1;
		int lastStarActivatedStart = -1;

		int lastStarCount = starsCollected;

		// Star i fills from the previous limit up to its own limit. With limits [100, 250, 400]
		// and a score of 175, bar 0 is full (y 69 is clamped to 0), bar 1 is half full (y = 75/150
		// × 100 − 106 = −56), and bar 2 stays empty at −106.
		for (int i = 0; i < starTransforms.Length; i++) {
			float starStart;
			if (i == 0) {
				starStart = 0;
			} else {
				starStart = Settings.level.starLimits[i-1];
			}

			float starMax;
			if (i == 0)  {
				starMax = Settings.level.starLimits[i];
			} else {
				starMax = Settings.level.starLimits[i] - Settings.level.starLimits[i-1];
			}

			if (score >= starStart) {

				// Make the lower to the left star move down

				if (i != 0) {
					starTransforms[i - 1].localPosition = new Vector3(0,0,0);					
				}
				
				// A star sound plays only on a gain that enters a star range above the current
				// starsCollected.
				if (starsCollected < i && addOn == true) {
					PlayStarAudio(i);
				}

				lastStarActivatedStart = i;
				

				float y = score - starStart;
				y = y / starMax;
				y = 100 * y;
				y = -106 + y;

				// A full bar is clamped to 0. A bar within 10 units of full is lowered by 6 more,
				// so it stays visibly short of 0 until its range is passed.
				if (y > 0) {
					y = 0;
				} else if (y > -10) {
					y -= 6;
				}

                Debug.Log("star " + i +  " Score Starts From " + starStart);
                Debug.Log("current score " + score);
                Debug.Log("y " + y);

				Animation anim = starTransforms[i].parent.parent.GetComponent<Animation>();

				// starsCollected becomes the index of the highest range the score has entered, or
				// 3 at the top limit. starPulse records a gain over the previous count.
				if (score >= Settings.level.starLimits[2]) {
					if (starsCollected < 3) {
						starPulse = 3;
					}     

					starsCollected = 3;
				} else {
					if (starsCollected < i) {
						starPulse = i;
					}  

					starsCollected = i;
				}

				starTransforms[i].localPosition = new Vector3 (0, y, 0);

				// After the level has ended, the star holder's captured position, rotation and
				// unit scale are restored whenever the fill is not exactly −100.
				if (y != -100 && ended == true) {
					anim.transform.localPosition = starLocalPositions[i];
					anim.transform.localEulerAngles = starLocalRotations[i];
					anim.transform.localScale = new Vector3(1,1,1);
				}

				

			} else {
				starTransforms[i].localPosition = new Vector3(0, -106, 0);
			}
		}

		// If the highest entered range is below the count before this call, the score went down
		// and no pulse plays. Otherwise a gained star pulses the holder of the bar just completed.
		if (lastStarActivatedStart < lastStarCount) {	// Do not play any animations if we are decreasing the score

		} else if (starPulse > 0) {
			Animation anim = starTransforms[starPulse-1].parent.parent.GetComponent<Animation>();
			anim.Play("starBarPulse");
		}

	}

	/// <summary>
	/// Sets the end-screen star bars from the final score in the same way as ChangeScore, except
	/// that a full bar sits at −6. It then captures the end-star holders' local pose for
	/// ChangeScore to restore.
	/// </summary>
	public void SetEndStars() {

		float fillHeight = 100;

		for (int i = 0; i < starTransforms.Length; i++) {
			float starStart;
			if (i == 0) {
				starStart = 0;
			} else {
				starStart = Settings.level.starLimits[i-1];
			}

			float starMax;
			if (i == 0)  {
				starMax = Settings.level.starLimits[i];
			} else {
				starMax = Settings.level.starLimits[i] - Settings.level.starLimits[i-1];
			}

			if (score >= starStart) {


				float y = score - starStart;
				y = y / starMax;
				y = fillHeight * y;
				y = -106 + y;

				if (y > 0) {
					starTransforms[i].localPosition = new Vector3 (0, -6, 0);
				} else {
					starTransforms[i].localPosition = new Vector3 (0, y, 0);
				}
				

			}
		}

		for (int i = 0; i < starTransforms.Length; i++) {
			starLocalPositions = new Vector3[3];
			starLocalRotations = new Vector3[3];

			starLocalPositions[0] = levelEnd.endStarTransforms[0].parent.parent.localPosition;
			starLocalPositions[1] = levelEnd.endStarTransforms[1].parent.parent.localPosition;
			starLocalPositions[2] = levelEnd.endStarTransforms[2].parent.parent.localPosition;

			starLocalRotations[0] = levelEnd.endStarTransforms[0].parent.parent.localEulerAngles;
			starLocalRotations[1] = levelEnd.endStarTransforms[1].parent.parent.localEulerAngles;
			starLocalRotations[2] = levelEnd.endStarTransforms[2].parent.parent.localEulerAngles;
		}

	}

	/// <summary>
	/// Plays a random clip from the set for the given star index, or the star-lost clip for −1.
	/// Other values play nothing.
	/// </summary>
	private void PlayStarAudio(int starNumber) {
			switch (starNumber) {
				case -1:
					starsAudioSource.clip = references.starsLost[0];
					starsAudioSource.Play();
					break;
				case 0:
					starsAudioSource.clip = references.oneStarGained[UnityEngine.Random.Range (0, references.oneStarGained.Length)];
					starsAudioSource.Play();
					break;
				case 1:
					starsAudioSource.clip = references.twoStarsGained[UnityEngine.Random.Range (0, references.twoStarsGained.Length)];
					starsAudioSource.Play();
					break;
				case 2:
					starsAudioSource.clip = references.threeStarsGained[UnityEngine.Random.Range (0, references.threeStarsGained.Length)];
					starsAudioSource.Play();
					break;
			}
	}

    private AudioSource debugAudioSource = null;
	private float deltaTime = 0.0f;
    public float fps = 0.0f;

    /// <summary>
    /// Advances the level clock by one step and, while turbulence is in "waiting" mode, counts down
    /// every event timer. It fires the matching event when a timer reaches 0. The clock-based
    /// triggers compare timeLeft for exact equality, so they rely on timeLeft starting from a whole
    /// number.
    /// </summary>
    void FixedUpdate() {
		timeLeft -= 1;

		// seconds is the whole number of displayed seconds left. For example, timeLeft 3661 gives
		// seconds 61 and minutes 1.
		float seconds = Mathf.Floor(timeLeft / 60f);
		float minutes = Mathf.Floor(seconds / 60f);	 

		if (turbulenceButton.mode == "waiting") {
			if (nextOrderIn > 0) {
				nextOrderIn -= 1;
			} else {
				// When a timer is at 0 but its order list is null or the level has ended, the
				// timer stays at 0 and no order is created.
				if (Settings.level.smallOrders != null) {
					if (ended == false){
						CreateOrder();
					}
				}
			}

			if (nextLargeOrderIn > 0) {
				nextLargeOrderIn -= 1;
			} else {
				if (Settings.level.largeOrders != null ) {
					if (ended == false) {
						CreateLargeOrder();
					}
				}
			}

			if (nextParaOrderIn > 0) {
				nextParaOrderIn -= 1;
			} else {
				if (Settings.level.paraOrders != null ) {
					if (ended == false) {
						CreateParaOrder();
					}
				}
			}

			if (nextWalkerIn > 0) {
				nextWalkerIn -= 1;
			} else {
				TriggerWalker();
				nextWalkerIn = UnityEngine.Random.Range(Settings.level.walkingTriggerTime.x, Settings.level.walkingTriggerTime.y);
			}

			if (nextSpecialPassengerActivationIn > 0) {
				nextSpecialPassengerActivationIn -= 1;
			} else {
				TriggerSpecialPassenger();
				nextSpecialPassengerActivationIn = UnityEngine.Random.Range(Settings.level.specialPassengerTriggerTime.x, Settings.level.specialPassengerTriggerTime.y);
			}

			if (nextNauseaIn > 0) {
				nextNauseaIn -= 1;
			} else {			
				CreateRandomNausea();
				nextNauseaIn = UnityEngine.Random.Range(Settings.level.nauseaEventInterval.x, Settings.level.nauseaEventInterval.y);
			}


		}
		
		// With the debug tune option on, result jingles play at fixed clock values so the two
		// clips can be heard against the level music.
		if (Settings.metagame.useDebugAudioTuneOn == true && debugAudioSource != null) {
			if (timeLeft == 3600) {
				
				debugAudioSource.clip = references.levelEndNewHighScore;
				debugAudioSource.Play();		
			} 
			if (timeLeft == 3300) {
				debugAudioSource.clip = references.levelEndNoStars;
				debugAudioSource.Play();		
			} 

			if (timeLeft == 7200) {
				debugAudioSource.clip = references.levelEndNewHighScore;
				debugAudioSource.Play();		
			} 
			if (timeLeft == 6900) {
				debugAudioSource.clip = references.levelEndNoStars;
				debugAudioSource.Play();		
			} 

			if (timeLeft == 10800) {
				debugAudioSource.clip = references.levelEndNewHighScore;
				debugAudioSource.Play();		
			} 
			if (timeLeft == 10500) {
				debugAudioSource.clip = references.levelEndNoStars;
				debugAudioSource.Play();		
			} 

		}

		// The music changes at 3600 steps (displayed 1 : 00) and at 900 steps (0 : 15). The outro
		// starts at 120 steps and the end fade at 35 steps.
		if (timeLeft == 3600) {
			StartCoroutine(SwitchMusic(references.under2mins));
		}
		
		if (timeLeft == 900) {
			StartCoroutine(SwitchMusic(references.under1mins));
		}

		if (timeLeft == 120) {
			StartCoroutine(Outro());
		}
		
		if (timeLeft == 35) {
			StartCoroutine (LevelEndFade());
		}

		// ended ensures LevelEnd runs only once, even though timeLeft keeps decreasing below 0.
		if (timeLeft <= 0) {
			if (ended == false) {
				ended = true;

				timerText.enabled = false;

				LevelEnd();
			}
		} else {
			// The seconds part is padded to two digits. For example, seconds 61 and minutes 1 give
			// secondsOfMinute 1 and the text "1 : 01".
			float secondsOfMinute = (seconds - minutes*60);

			bool zero = false;

			if (secondsOfMinute < 10) {
				zero = true;
			}

			String sec = secondsOfMinute.ToString();

			if (zero) {
				sec = "0" + sec;
			}

			timerText.text = minutes +" : "+ sec;	
		}

	}

	/// <summary>
	/// Starts the new clip on whichever source is idle at full volume and stops the other, so the
	/// switch is immediate. currentMusicSource then marks the newly active source.
	/// </summary>
	private IEnumerator SwitchMusic(AudioClip clip) {
		if (currentMusicSource == 2) {
			
			musicSource.clip = clip;
			musicSource.volume = 0f;
			musicSource.Play();
			musicSource.volume = 1f;
			musicSource2.Stop();
			currentMusicSource = 1;
			

		} else {
			musicSource2.clip = clip;
			musicSource2.volume = 0f;
			musicSource2.Play();
			musicSource2.volume = 1f;
			musicSource.Stop();
			currentMusicSource = 2;

		}
		yield return new WaitForSeconds(0.01f);
	}

	/// <summary>
	/// Picks a random special passenger that is idle and has no order, and triggers its special
	/// action. Nothing happens when none qualifies.
	/// </summary>
	private void TriggerSpecialPassenger() {
		var freePassenger = specialPassengers.OrderBy(i => UnityEngine.Random.value).ToList();
		for (int i = 0; i < freePassenger.Count; i++) {
			if (freePassenger[i].state == "Idle" && freePassenger[i].currentOrder == null) {
				freePassenger[i].ResolveSpecialPassengerAction();
				break;
			}
		}
	}	

	/// <summary>
	/// Predicts the final score without the end animation: the current score, plus
	/// trashAtTheEndReduction once per remaining trash item, plus each regular passenger's
	/// satisfaction times the meter multiplier. Unlike ChangeScore, the result is neither clamped
	/// nor scaled by the score multiplier.
	/// </summary>
	public float CountEndScoreFast() {
		float returnScore = score;

		for (int i = 0; i < trashInPlane.Count; i++) {
			returnScore += Settings.level.trashAtTheEndReduction;
		}

		foreach (Passenger p in passengers) {
			var customerSatisfactionValue = p.customerSatisfaction;
			returnScore = returnScore + (customerSatisfactionValue * Settings.level.customerSatisfactionMeterMultiplier);
		}
		return returnScore;
	}

	/// <summary>
	/// Switches from gameplay to the results scene at the plane door. It swaps cameras, music and
	/// canvases, replaces the players with their end-screen models, prepares every passenger to
	/// walk out, and then starts EndPointsCount.
	/// </summary>
	public void LevelEnd() {

		planeDoor = GameObject.FindGameObjectWithTag("DoorPos").transform;

		levelEnd.unhappyCustomerCounter.text =  Convert.ToString(levelEnd.unhappyCustomers);
		levelEnd.happyCustomerCounter.text =  Convert.ToString(levelEnd.happyCustomers);
	
		// The results set is placed 15 units above the door marker and takes the door's rotation.
		levelEnd.transform.position = planeDoor.transform.position + new Vector3(0, 15, 0);
		levelEnd.transform.eulerAngles = planeDoor.eulerAngles;

		levelEnd.control = this;
		levelEnd.cam.gameObject.SetActive(true);
		GameObject.FindWithTag("DirectionalLight").SetActive(false);

		musicSource.clip = references.levelEndMusic;
		musicSource.Play();
		musicSource2.Stop();

		foreach (GameObject grill in references.grills) {
			grill.SetActive (false);
		}

		levelEnd.gameObject.SetActive(true);
		
		GetComponent<Camera>().enabled = false;
		GetComponent<AudioListener>().enabled = false;

		// Reset all behaviours to default
		nextOrderIn = 1000000;
		nextWalkerIn = 1000000;
		nextSpecialPassengerActivationIn = 1000000;

		plane.enabled = false;

		// From here on, starTransforms points at the end-screen stars, so ChangeScore and
		// SetEndStars drive those bars instead of the gameplay HUD.
		starTransforms[0] = levelEnd.endStarTransforms[0];
		starTransforms[1] = levelEnd.endStarTransforms[1];
		starTransforms[2] = levelEnd.endStarTransforms[2];

		uiCanvas.gameObject.SetActive(false);
		levelEnd.levelEndCanvas.SetActive(true);

		SetEndStars();

		fadeImage = levelEnd.levelEndCanvas.transform.Find("FadeMask").GetComponent<Image>();
		StartCoroutine(Fade(2f));
		
		// Each active player drops any held item and is replaced by a fresh instance of its
		// selection model, posed at its end position with the end-screen animation and layer 15.
		for (int i = 0; i < players.Length; i++) { 
			if (Settings.metagame.playerSlots[i] != -1) {
				Throwing thrw = players[i].GetComponent<Throwing>();
				if (thrw.heldObj != null) {
					thrw.ThrowPickup();
				}
				GameObject character = thrw.selectionAnimatorSource;
				Destroy(players[i]);

				players[i] = Instantiate(character, new Vector3(0,0,0), Quaternion.identity);

				players[i].transform.position = levelEnd.playerEndpositions[i].position;
				players[i].transform.rotation = levelEnd.playerEndpositions[i].rotation;
				players[i].transform.GetChild(6).GetComponent<Animator>().SetFloat("happiness", 0.9f);
				players[i].GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);

				Animator anim = players[i].GetComponentInChildren<Animator>();

				anim.SetBool("endscreen", true);

				var count = players[i].transform.childCount;
				players[i].transform.GetChild(count - 1).GetChild(1).gameObject.layer = 15;
			}
		}

		// Special passengers join the passengers list so the walk-out and end-screen handling
		// below cover them too.
		foreach (Passenger p in specialPassengers) {
			passengers.Add(p);
		}

		for (int i = 0; i < passengers.Count; i++) {
			passengers[i].customerReactionBubble.gameObject.SetActive(false);
			passengers[i].call_service.gameObject.SetActive(false);
			passengers[i].StopAllCoroutines();

			passengers[i].animator.SetBool("sitting", false);
			passengers[i].animator.SetBool("feelil", false);
			passengers[i].animator.SetBool("scared", false);

			passengers[i].gameObject.GetComponent<Health>().renderer.gameObject.layer = 15;

			// Walking passengers restart their walk clip at a random phase so their steps do not
			// line up.
			if (passengers[i].animator.GetCurrentAnimatorStateInfo(0).IsName("customer_walk")) {
				passengers[i].animator.Play("customer_walk", -1, UnityEngine.Random.Range(0f, 1f));
            }
            
            if (passengers[i].animator.GetCurrentAnimatorStateInfo(0).IsName("customer_walk_sad")) {
				passengers[i].animator.Play("customer_walk_sad", -1, UnityEngine.Random.Range(0f, 1f));
			}
			
			int index = passengers[i].animator.GetLayerIndex("Base_reactions");
			passengers[i].animator.SetLayerWeight(index, 0f);
			passengers[i].animator.SetBool("godown", false);
			
			passengers[i].animator.SetFloat("customersatisfaction", passengers[i].customerSatisfaction);

			passengers[i].gameObject.SendMessage("ExitedInFront", SendMessageOptions.DontRequireReceiver);

			// Any held item is thrown with the passenger's own routine and then destroyed, so
			// nothing is carried off the plane.
			if (passengers[i].heldObj != null) {
				GameObject newHeldObj = passengers[i].heldObj;
				passengers[i].ThrowItem(passengers[i].heldObj.GetComponent<Health>(), true);
				Destroy (newHeldObj);
				
			}

			passengers[i].state = "notseated";
		}
		
		StartCoroutine(EndPointsCount());
	}

	/// <summary>
	/// Walks each passenger out one by one, unless the player chose fast scoring, and drops the
	/// remaining trash. It then sets the level's bonus flags, picks the result music, records
	/// stars, saves and loads the next scene.
	/// </summary>
	public IEnumerator EndPointsCount() {
		yield return new WaitForSeconds (0.8f);

		musicSource.volume = 0.85f;

		float lastX = -10;

		for (int i = 0; i < passengers.Count; i++) {
			if (levelEnd.fastScore == false) {

				passengers[i].StopAllCoroutines();

				passengers[i].enabled = true;

				passengers[i].transform.eulerAngles = planeDoor.eulerAngles;
				
				// Each passenger is placed at a random offset from the drop-off point. x is
				// redrawn until it is at least 0.8 from the previous passenger's x, which is
				// always possible in the 2.2-wide range. The first passenger accepts any x because
				// lastX starts at −10.
				float x = UnityEngine.Random.Range(-0.7f, 1.5f);
				float z = UnityEngine.Random.Range(-0.25f, 0.25f);

				while (Mathf.Abs(x - lastX) < 0.8f) {
					x = UnityEngine.Random.Range(-0.7f, 1.5f);
				}

				lastX = x;

				passengers[i].transform.position = levelEnd.passengerDropOffPoint.position + new Vector3(x, 0, z);

				passengers[i].navMeshAgent.enabled = false;

				passengers[i].StartCoroutine(passengers[i].WalkStraight());

				passengers[i].GetComponent<Rigidbody>().useGravity = true;
				passengers[i].GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);

				yield return new WaitForSeconds (0.8f);

				// From the sixth passenger onward, one trash item drops after each passenger. Any
				// remaining items are dropped at once afterwards.
				if (i > 4 && trashInPlane.Count > 0) {
					EndDropTrash();
				}

				yield return new WaitForSeconds (0.4f);
			}
		}

		while (trashInPlane.Count > 0) {
			EndDropTrash();
		}

		yield return new WaitForSeconds(4f);

		// The bonus flags are set only when earned and never cleared here. No trash counted, no
		// unhappy customers, no snake alarms in a level with snake boxes, and all trash sent
		// through the hatch without using the bin each set their own flag.
		if (endTrashCount == 0) {
			Settings.level.noTrashAtTheEnd = true;
		}

		if (levelEnd.unhappyCustomers == 0) {
			Settings.level.noUnhappyCustomers = true;
		}

		if (instances.snakeBoxes.Count > 0 && Settings.level.snakeProblems == 0) {
			Settings.level.noSnakeAlarms = true;
		}

		if (Settings.level.trashDroppedFromHatch == true && Settings.level.trashCanUsed == false && endTrashCount == 0) {
			Settings.level.allTrashDropped = true;
		}

		yield return new WaitForSeconds(3f);
		
		
		musicSource.loop = false;

		if (starsCollected > 0) {

			// A new best star count plays the high-score music and stamp and sets happiness to
			// full. It queues the next levels for unlocking when the level previously had under
			// one star and the first next level is still marked −1.
			if (starsCollected > Settings.metagame.starsCollected[Settings.metagame.lastPlayedLevel]) {

				for (int i = 0; i < players.Length; i++) { 
					if (Settings.metagame.playerSlots[i] != -1) {
						players[i].transform.GetChild(6).GetComponent<Animator>().SetFloat("happiness", 1f);
					}
				}

				musicSource.clip = references.levelEndNewHighScore;
				musicSource.Play();

				levelEnd.highscoreStamp.SetActive(true);

                if (Settings.metagame.starsCollected[Settings.metagame.lastPlayedLevel] < 1 && (Settings.level.nextLevels.Count > 0 && Settings.metagame.starsCollected[Settings.level.nextLevels[0]] == -1)) {
                    Settings.metagame.levelsToBeUnlocked = Settings.level.nextLevels;
                    
				}
				
                Settings.metagame.starsCollected[Settings.metagame.lastPlayedLevel] = starsCollected;
                
            } else {

				musicSource.volume = 1f;
				musicSource.clip = references.levelEndPrettyGood;
				musicSource.Play();
			}
			
		} else {
			
			musicSource.volume = 1f;
			
			musicSource.clip = references.levelEndNoStars;			
			musicSource.Play();

			for (int i = 0; i < players.Length; i++) { 
				if (Settings.metagame.playerSlots[i] != -1) {
					players[i].transform.GetChild(6).GetComponent<Animator>().SetFloat("happiness", 0f);
				}
			}
		}

		references.fastLevelEndButton.HideButton();

		Time.timeScale = 1f;

        // The star result, level index and next levels are captured before the wait and the
        // save-slot reload below, and the captured star count is applied after the reload.
        int improvedStarScore = -1;
        int lastPlayedLevelTemp = Settings.metagame.lastPlayedLevel;
        List<int> levelsToOpenTemp = Settings.level.nextLevels;

        if (starsCollected >= Settings.metagame.starsCollected[Settings.metagame.lastPlayedLevel])
        {
            improvedStarScore = starsCollected;
        }

        yield return new WaitForSeconds(2.5f);

        bool saveJustScore = false;
        
        // A CurrentLvlGroup other than −1 (0 when the key is absent) marks the save as score-only.
        // So do a different level group whose last played level is later, and a first next level
        // that already has a star entry.
        if (FileBasedPrefs.GetInt("CurrentLvlGroup_" + Settings.metagame.saveSlot, 0) != -1) {
            saveJustScore = true;
        }

        if (FileBasedPrefs.GetInt("CurrentLvlGroup_" + Settings.metagame.saveSlot, 0) != Settings.metagame.lvlGroups[lastPlayedLevelTemp] && FileBasedPrefs.GetInt("LastPlayedLevel_" + Settings.metagame.saveSlot, 0) > lastPlayedLevelTemp) {
            saveJustScore = true;
        }

        if (Settings.level.nextLevels.Count > 0 && Settings.metagame.starsCollected[Settings.level.nextLevels[0]] != -1)
        {
            saveJustScore = true;
        }

        if (saveJustScore == true) {
            SaveSystem.LoadGame(Settings.metagame.saveSlot);
            if (improvedStarScore != -1)
            {
                Settings.metagame.starsCollected[lastPlayedLevelTemp] = improvedStarScore;
            }

            SaveSystem.SaveGame(Settings.metagame.saveSlot);

        } else {
            SaveSystem.SaveGame(Settings.metagame.saveSlot);
        }
        
		// A level cinematic plays only when at least one star was earned. Otherwise the cinematic
		// check decides between Cinematic2 and the Globe scene.
		if (Settings.level.cine != string.Empty && starsCollected > 0) {
			SceneManager.LoadScene(Settings.level.cine);
		} else if (CineAfter14hack() == false) {
			SceneManager.LoadScene("Globe");
		} else if (CineAfter14hack() == true) {
			SceneManager.LoadScene("Cinematic2");
		}

	}

	/// <summary>
	/// True only for save group 0 when levels 12, 13 and 14 each have at least one star and
	/// together have at least five. For example, 2, 2 and 1 pass, while 3, 2 and 0 fail.
	/// </summary>
	private bool CineAfter14hack() {
		bool answer = true;

		if (FileBasedPrefs.GetInt("CurrentLvlGroup_" + Settings.metagame.saveSlot, 0) != 0) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[12] + Settings.metagame.starsCollected[13] + Settings.metagame.starsCollected[14] < 5) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[14] < 1) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[13] < 1) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[12] < 1) {
			answer = false;
		}

		return answer;
	}

	/// <summary>
	/// Same rule as the level 12–14 check, applied to group 1 and levels 18, 19 and 20.
	/// </summary>
	private bool CineAfter20hack() {
		bool answer = true;

		if (FileBasedPrefs.GetInt("CurrentLvlGroup_" + Settings.metagame.saveSlot, 0) != 1) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[18] + Settings.metagame.starsCollected[19] + Settings.metagame.starsCollected[20] < 5) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[18] < 1) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[19] < 1) {
			answer = false;
		}

		if (Settings.metagame.starsCollected[20] < 1) {
			answer = false;
		}

		return answer;
	}

	/// <summary>
	/// Removes the last trash item from the list, dropping it on the results screen only if it
	/// counts. An enabled collider that is not excluded counts, and so does a tray carrying at
	/// least one trashed item. A null entry is removed without counting.
	/// </summary>
	public void EndDropTrash() {
		if (trashInPlane.Count != 0) {
			int i = trashInPlane.Count - 1;
			bool correctItemFlag = false;

			if (trashInPlane[i] != null) {
				Collider col = trashInPlane[i].GetComponent<Collider>();

				if (col.enabled == true && trashInPlane[i].GetComponent<Health>().ignoreEndTrashCalculation == false) {
					correctItemFlag = true;
				} else if (col.gameObject.name == "Tray") {
					Tray tray = col.GetComponent<Tray>();
					foreach (GameObject obj in tray.attachedObjects) {
						if (obj != null) {
							Health hp = obj.GetComponent <Health>();
							if (hp.trashed == true) {
								correctItemFlag = true;
							}							
						}
					}
				}

				if (correctItemFlag == true) {
					endTrashCount = endTrashCount + 1;

					// The item is placed near the drop-off point with a random rotation, lightened
					// to a tenth of its mass, made non-kinematic and pushed forward with a force
					// between 45 and 55.
					trashInPlane[i].position = levelEnd.trashDropOffPoint.position + new Vector3(UnityEngine.Random.Range(-0.05f, 0.05f), 0, UnityEngine.Random.Range(-0.15f, 0.15f));
					trashInPlane[i].eulerAngles = new Vector3 (UnityEngine.Random.Range (0,350), UnityEngine.Random.Range (0,350), UnityEngine.Random.Range (0,350));
					

					Rigidbody rb = trashInPlane[i].GetComponent<Rigidbody>();

					rb.mass = trashInPlane[i].GetComponent<Rigidbody>().mass * 0.1f;
					rb.isKinematic = false;
					rb.velocity = new Vector3(0,0,0);

					Vector3 newDrop = levelEnd.trashDropOffPoint.forward;

					levelEnd.PlayTrashSound();

					trashInPlane[i].GetComponent<Rigidbody>().AddForce(newDrop * UnityEngine.Random.Range(45f, 55f));
					
					levelEnd.trashCounter.text = endTrashCount.ToString();

					// Unlike CountEndScoreFast, this deduction goes through ChangeScore and is
					// therefore scaled by the level's score multiplier.
					ChangeScore(Settings.level.trashAtTheEndReduction);
				}
			}
			trashInPlane.RemoveAt(i);
		} 

	}

	// WALKER:

	public void TriggerWalker() {

		// The shuffle reorders the passengers list itself, because the same list is returned.
		var seatedPassengers = Fisher_Yates_CardDeck_Shuffle(passengers);

		if (turbulenceButton.mode == "waiting") {
            // A new walker starts only while fewer passengers are walking than the level allows.
            // It is the first shuffled passenger that is idle and not nauseous, sent to a random
            // standing position.
            if (Settings.level.maxNumberOfNotSeatedPassengers > walkers.Count)  {
                for (int i = 0; i < seatedPassengers.Count; i++) {
                    if (seatedPassengers[i].state == "Idle" && seatedPassengers[i].nausea == false){
                        walkers.Add(seatedPassengers[i]);

                        int rnd = UnityEngine.Random.Range(0, instances.standingPositions.Count);

                        seatedPassengers[i].StartWalkEvent(instances.standingPositions[rnd].position, false);

                        i = 100;
                    }
                }
            }

		}
	}

	/// <summary>
	/// Sends a specific passenger to a random standing position without checking the walker limit.
	/// It counts currentWalkerAmount instead of adding to walkers.
	/// </summary>
	public void TriggerWalker(Passenger passenger) {

		currentWalkerAmount += 1;

		int rnd = UnityEngine.Random.Range(0, instances.standingPositions.Count);
		passenger.StartWalkEvent(instances.standingPositions[rnd].position, false);

	}

	/// <summary>
	/// In-place Fisher–Yates shuffle: position i swaps with a random index from i to the end. A new
	/// System.Random is created on each call.
	/// </summary>
	public static List<Passenger> Fisher_Yates_CardDeck_Shuffle(List<Passenger> aList) {
		System.Random _random = new System.Random();

		Passenger temp;

		int n = aList.Count;
		for (int i = 0; i < n; i++)
		{
			// Grab Random Number:
			int r = i + (int)(_random.NextDouble() * (n - i));

			// Grab element at that number:
			temp = aList[r];

			// Assign that card and move on:
			aList[r] = aList[i];
			aList[i] = temp;
		}

		return aList;

	}	


	// Orders:
	public void CreateParaOrder() {
		// The next para-order delay is drawn before checking for a free passenger, so a failed
		// attempt still waits a full interval.
		Passenger p = GetFreePassenger();
		nextParaOrderIn = UnityEngine.Random.Range(Settings.level.timeBetweenParaOrdersMinMax.x, Settings.level.timeBetweenParaOrdersMinMax.y);
		
		
		if (p != null) {
			int index = (int) Mathf.Round(UnityEngine.Random.Range (0, Settings.level.paraOrders.Length));
			Order order = Settings.level.paraOrders [index].Copy();
			int paraID = -1;
			// A paradrop order needs a free paradrop icon. If none is free, the order is dropped
			// and the chosen passenger stays without an order.
			if (order.orderType == "paradrop") {
				paraID = references.GetFreeParadropIcon();
				if (paraID == -1) {
					return;
				}
			}

			p.SetOrder(order, paraID);
			ordersAudioSource.clip = references.newOrders[UnityEngine.Random.Range(0, references.newOrders.Length)];
			ordersAudioSource.Play();



			Order currentOrder = p.currentOrder;
	
			// A chained order gives up to chainedAmount further free passengers a copy of the same
			// template and icon, each linked as a child of the first passenger's order. Fewer
			// children are made when free passengers run out.
			if (currentOrder.chainedAmount > 0) {
				for (int i = 0; i < p.currentOrder.chainedAmount; i ++) {
					Passenger p2 = GetFreePassenger();

					if (p2 != null) {
						
						order = Settings.level.paraOrders [index].Copy();
						
						p2.SetOrder(order, paraID);
						p2.currentOrder.parentOrder = currentOrder;
						currentOrder.childOrders.Add(p2.currentOrder);
					}
				}
			}	
		}
	}

	public void CreateLargeOrder() {
		Passenger p = GetFreePassenger();
		nextLargeOrderIn = UnityEngine.Random.Range(Settings.level.timeBetweenLargeOrdersMinMax.x, Settings.level.timeBetweenLargeOrdersMinMax.y);		// Has to be here because we increase the value if we can not create an order. Not insane but not completely logical either.
		
		if (p != null) {
			int index = (int) Mathf.Round(UnityEngine.Random.Range (0, Settings.level.largeOrders.Length));
			Order order = Settings.level.largeOrders [index].Copy();
			int paraID = -1;
			
			p.SetOrder(order, paraID);
			ordersAudioSource.clip = references.newOrders[UnityEngine.Random.Range(0, references.newOrders.Length)];
			ordersAudioSource.Play();
		}


	}

	/// <summary>
	/// Gives an order to the given passenger or, when none is given, to a random free one. The
	/// delay is redrawn either way.
	/// </summary>
	public void CreateOrder(Passenger p = null) {	

		if (p == null) {
			p = GetFreePassenger();
		}

		nextOrderIn = UnityEngine.Random.Range(Settings.level.timeBetweenOrdersMinMax.x, Settings.level.timeBetweenOrdersMinMax.y);

		if (p != null) {
			// The integer Random.Range excludes Length, so index stays within the order list.
			int index = (int) Mathf.Round(UnityEngine.Random.Range (0, Settings.level.smallOrders.Length));
			Order order = Settings.level.smallOrders [index].Copy();
			int paraID = -1;
			
			p.SetOrder(order, paraID);

			ordersAudioSource.clip = references.newOrders[UnityEngine.Random.Range(0, references.newOrders.Length)];
			ordersAudioSource.Play();
		}
	}

	/// <summary>
	/// Returns a random passenger that is idle, not nauseous, has no order and is not tagged
	/// Pickup, or null. The search runs only while the number of order bubbles is at most the
	/// level's limit for the current player count, so maxAmountOfOrders needs an entry at index
	/// playeramount.
	/// </summary>
	private Passenger GetFreePassenger() {

		var freePassenger = passengers.OrderBy(i => UnityEngine.Random.value).ToList();

		if (uiCanvas.orderBubbles.Count <= Settings.level.maxAmountOfOrders[playeramount]) {
			for (int i = 0; i < freePassenger.Count; i++ ){
				if (freePassenger[i].state == ("Idle") && freePassenger[i].nausea == false && freePassenger[i].currentOrder == null && freePassenger[i].gameObject.tag != "Pickup"){
					return freePassenger[i];
				}
			}
		}
		
		
		return null;
    }

	/// <summary>
	/// Makes one random idle, non-nauseous passenger nauseous. Nothing happens when none qualifies.
	/// </summary>
	public void CreateRandomNausea() {

		var freePassenger = passengers.OrderBy(i => UnityEngine.Random.value).ToList();

		for (int i = 0; i < freePassenger.Count; i++ ){
			if (freePassenger[i].state == "Idle" && freePassenger[i].nausea == false){
				freePassenger[i].InduceNausea();
				break;
			}
		}
	}

	/// <summary>
	/// Ends turbulence: it returns to "waiting" mode so FixedUpdate timers run again, ramps the
	/// music up, clears passenger alarms and restores open orders' timers and icon colour. It also
	/// wakes players whose movement is disabled and who are not in a crew seat.
	/// </summary>
	public void TurbulenceOver() {
		turbulenceButton.mode = "waiting";

		StartCoroutine(MusicBackToFull());

		for (int i = 0; i < passengers.Count; i++ ){
			passengers[i].DisableAlarm();

			if (passengers[i].currentOrder != null) {
				passengers[i].call_service.Find ("Time").gameObject.SetActive(true);
				passengers[i].call_service.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.white;
			}
		}

		seatBeltButtonPushed = false;

		for (int i = 0; i < players.Length; i++) {
			if (players[i] != null) {
				if (players[i].activeSelf == true) { 
					if (players[i].GetComponent<PlayerMove>().enabled == false) {
						if (players[i].GetComponent<Throwing>().crewSeat == null) {
							players[i].SendMessage("TurbulenceOver");
						}
					}
				}

		}
		}

		// After turbulence, a random number of extra nausea events runs when the range's upper
		// bound is positive. The float draw is truncated, so a range of (1, 3) usually gives 1 or
		// 2.
		if (Settings.level.nauseaMinMaxAfterTurbulence.y > 0) {
			for (int i = (int)UnityEngine.Random.Range(Settings.level.nauseaMinMaxAfterTurbulence.x, Settings.level.nauseaMinMaxAfterTurbulence.y); i >= 1; i--) {
				CreateRandomNausea();
			}
		}
	}

	/// <summary>
	/// Raises music volume by 0.01 per frame until it reaches 1; from 0.5 this takes about 50
	/// frames.
	/// </summary>
	IEnumerator MusicBackToFull() {
		while (musicSource.volume < 1f) {
			musicSource.volume += 0.01f;
			
			yield return new WaitForEndOfFrame();
		}
	}

	/// <summary>
	/// Replaces the announcement clips only for names that are set. Empty names keep the clips
	/// already in references.
	/// </summary>
	public void LoadAnnouncements() {

		if (Settings.level.startAnnouncement != "") {
			references.startAnnouncement = Resources.Load<AudioClip>("PilotAnnouncements/" + Settings.level.startAnnouncement);
		}

		if (Settings.level.endAnnouncement != "") {
			references.endAnnouncement = Resources.Load<AudioClip>("PilotAnnouncements/" + Settings.level.endAnnouncement);
		}
	}

	/// <summary>
	/// Instantiates the character for a special passenger type, with a separate resource for each
	/// of the three types. It returns the new instance, or null for any other type.
	/// </summary>
	public GameObject GetSpecialPassengerPrefab(Passenger.PassengerType pT) {

		GameObject passengerPrefbb = null;

		switch (pT) {
			case Passenger.PassengerType.kid:
				passengerPrefbb = Instantiate(Resources.Load <GameObject>("Characters/" + "Passenger_kid"));
				break;
			case Passenger.PassengerType.Trashman:
				passengerPrefbb = Instantiate(Resources.Load <GameObject>("Characters/" + "Passenger_trasherman"));
				break;
			case Passenger.PassengerType.VIP:
				passengerPrefbb = Instantiate(Resources.Load <GameObject>("Characters/" + "Passenger_VIP"));
				break;
			default:
				break;
		}

		return passengerPrefbb;
	}

	private static UnityEngine.Random rng = new UnityEngine.Random();
}
