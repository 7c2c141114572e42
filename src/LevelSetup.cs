/*
 * Runs the character-selection screen, where up to six input controllers claim pedestals, cycle
 * through character models and mark themselves ready before a level is loaded. Each frame Update
 * reads button releases per controller and routes them to AssignPlayerToPedestal,
 * RemovePlayerFromPedestal, ScrollCharacters or the single-player helpers. These share three
 * tables: playerSlots, indexed by controller, and characterAssignments and spawnedCharacters,
 * indexed by model. The color of each pedestal's ready text serves as its ready flag. When
 * CheckIfPlayersReady finds every shown pedestal green, FixedUpdate runs a stepped countdown and
 * StartGame copies the choices into Settings.metagame and loads the level scene. Start must run
 * first, because it builds the per-pedestal UI and the per-controller audio sources that
 * everything else indexes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using InControl;
using UnityEngine.UI;
using TMPro;

public class LevelSetup : MonoBehaviour {
	public GameObject[] playerPedestals;
	private AudioSource[] audioSources;
	public bool interactable;
	public GameObject[] characterModels;
	/// <summary>
	/// Indexed by controller number 0 to 5; several methods pick UI differently for controllers 0
	/// and 5 than for 1 to 4.
	/// </summary>
	public int[] playerSlots = new int[6];			// -1 = not selected, otherwise the pedestal number
	/// <summary>
	/// Indexed by character model, holding the owning controller number; SetupSinglePlayerMode
	/// stores 1000 here to park a pick so ScrollCharacters, which only takes -1 entries, cannot
	/// claim it.
	/// </summary>
	public int[] characterAssignments;		// -1 = not assigned to any player
	/// <summary>
	/// Indexed by character model like characterAssignments, not by pedestal; a non-null entry is
	/// what CheckFirstAvailableCharacter treats as taken.
	/// </summary>
	public GameObject[] spawnedCharacters = new GameObject[4];
	public GameObject readyUIPrefab;
	public GameObject readyUIPrefab2;
	public Transform levelSetupUIcanvas;
	/// <summary>
	/// One per pedestal; controllers 0 and 5 appear on readyUIs, controllers 1 to 4 on readyUI2s,
	/// using the same pedestal index in both.
	/// </summary>
	public Transform[] readyUIs = new Transform[4];
	public Transform[] readyUI2s = new Transform[4];
	public Transform[] controlHelpUIs = new Transform[4];
	public GameObject[] controlHelpUIprefabs = new GameObject[3];
	/// <summary>
	/// Per pedestal, re-pointed to the text of whichever ready UI variant was last shown; red means
	/// not ready and green means ready.
	/// </summary>
	private TextMeshProUGUI[] readyUItexts = new TextMeshProUGUI[4];
	public Sprite[] readyUIbgs = new Sprite[2];
	/// <summary>
	/// Previous frame's horizontal stick value per controller, so a scroll fires only when the
	/// stick returns to exactly zero.
	/// </summary>
	private float[] lastJoyInput = new float[6];
	/// <summary>
	/// Consecutive frames the cB button has been held per controller; reaching 60 returns to the
	/// globe.
	/// </summary>
	public int[] holdBack = new int[6];

	private GlobeControl globeControl;
	public RectTransform endCounter; 
	public bool endStarted = false;
	/// <summary>
	/// Counts FixedUpdate steps of the start countdown; Update resets it to 0 each time the
	/// countdown is armed.
	/// </summary>
	public int endTimer = -1;
	private bool aborted;
	public RectTransform backText;
	private Vector3 backTextScale;
	public AudioClip shuffleCharSound;
	public AudioClip activateCharSound;
	public AudioClip deactivateCharSound;
	public AudioClip countDown;

	public InputField debugLevelField;
	public RectTransform worldspaceCanvas;

	public List<Sprite> keySprites;
	public List<Sprite> singlePlayerKeySprites;

	/// <summary>
	/// Filled in Update with this frame's cY, cX and cA releases before any join or ready check
	/// reads them, so two buttons released in the same frame do not act as either one alone.
	/// </summary>
	private bool[] jDashDown = new bool[6];
	private bool[] jGrabDown = new bool[6];
	private bool[] jUseDown = new bool[6];
	private bool k1DashDown, k2DashDown, k1GrabDown, k2GrabDown, k1UseDown, k2UseDown;

	public GameObject loadingScreen;
	public GameObject loadingScreenBG;
	public Image fadeImage;

	public InputField debugInput, debugInput2, debugInput3;
	public Toggle exponential;
	public TutorialPanel tutorialPanel;

	// Use this for initialization
	void Start () {
		Cursor.visible = false;
		// A level object is created when none is set, so later reads of Settings.level do not meet
		// null.
		if(Settings.level == null)
		{
            Settings.level = new Settings.Level(1);
		}

        backTextScale = backText.localScale;

		globeControl = Camera.main.GetComponent<GlobeControl>();

		// Both ready UI variants are built and hidden for every pedestal up front;
		// AssignPlayerToPedestal shows one later. readyUIs holds four entries, so more than four
		// pedestals would overrun these arrays.
		for (int i = 0; i < playerPedestals.Length; i++) {
			readyUIs[i] = Instantiate(readyUIPrefab, playerPedestals[i].transform.position, Quaternion.identity).transform;
			readyUI2s[i] = Instantiate(readyUIPrefab2, playerPedestals[i].transform.position, Quaternion.identity).transform;
			readyUIs[i].SetParent(worldspaceCanvas);
			// Places the label 0.5 up and 0.85 forward of the pedestal on the world-space canvas,
			// turned 180 degrees about Y.
			readyUIs[i].position = playerPedestals[i].transform.position + new Vector3(0.0f, 0.5f, 0.85f);
			readyUIs[i].eulerAngles = readyUIs[i].eulerAngles + new Vector3(0f, 180f, 0f);
			readyUIs[i].gameObject.SetActive(false);
			readyUItexts[i] = readyUIs[i].GetChild(0).GetComponent<TextMeshProUGUI>();
			// Zeroing the text's local z keeps it on its parent's plane.
			readyUItexts[i].transform.localPosition = new Vector3(readyUItexts[i].transform.localPosition.x, readyUItexts[i].transform.localPosition.y, 0f);
			readyUItexts[i].color = Color.red;
			readyUItexts[i].text = Settings.languages.GetLocString(Settings.languages.language, "0036");

			readyUI2s[i].SetParent(worldspaceCanvas);
			readyUI2s[i].position = playerPedestals[i].transform.position + new Vector3(0.0f, 0.5f, 0.85f);
			readyUI2s[i].eulerAngles = readyUIs[i].eulerAngles + new Vector3(0f, 180f, 0f);
			readyUI2s[i].gameObject.SetActive(false);
			readyUI2s[i].GetChild(0).GetComponent<TextMeshProUGUI>().text = Settings.languages.GetLocString(Settings.languages.language, "0036");
		}

		// Set the audiosources
		audioSources = new AudioSource[6];
		// One audio source per controller lets the join, leave and shuffle sounds of different
		// players overlap; all are routed to the first mixer group matching "Sound".
		for(int i = 0; i < 6; i++)
        {
			audioSources[i] = gameObject.AddComponent<AudioSource>();
			audioSources[i].loop = false;
			audioSources[i].outputAudioMixerGroup = globeControl.audioMixer.FindMatchingGroups("Sound")[0];
        }

	}

	void Update () {
		// All input is ignored while interaction is off, which covers an open tutorial panel and
		// the WaitForAWhile pause.
		if (!interactable) {return;}

		// A select release on any connected controller leaves the screen, in either mode.
		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null) {
				if(Settings.metagame.controlSets[i].select.WasReleased)
                {
					globeControl.GoBackToGlobeFromLevelSetup();
                }
			}
		}

		for (int i = 0; i < 6; i++) {
			if (Settings.metagame.inputDevices[i] != null) {
				if(Settings.metagame.controlSets[i].cY.WasReleased) { jDashDown[i] = true; }
				else { jDashDown[i] = false; }
				if(Settings.metagame.controlSets[i].cX.WasReleased) { jGrabDown[i] = true; }
				else { jGrabDown[i] = false; }
				if(Settings.metagame.controlSets[i].cA.WasReleased) { jUseDown[i] = true; }
				else { jUseDown[i] = false; }
			}
		}
		if (Input.GetKeyUp(KeyCode.Escape)) { globeControl.GoBackToGlobeFromLevelSetup(); }

		// F1 and any controller's start both open tutorial page 2; clearing interactable pauses
		// this screen and, through CheckIfPlayersReady, turns every ready text red.
		if (Input.GetKeyUp(KeyCode.F1) && interactable && tutorialPanel.gameObject.activeSelf == false)
		{
			interactable = false;
			tutorialPanel.userInitiated = true;
			tutorialPanel.gameObject.SetActive(true);
			tutorialPanel.SelectPage(2, true);
		}

		for (int controllerNro = 0; controllerNro < 6; controllerNro++)
		{
			if (Settings.metagame.inputDevices[controllerNro] != null)
			{
				if (Settings.metagame.controlSets[controllerNro].start.WasReleased && interactable)
				{
					interactable = false;
					tutorialPanel.userInitiated = true;
					tutorialPanel.gameObject.SetActive(true);
					tutorialPanel.SelectPage(2, true);
				}
			}
		}

		// Gameplay mode specific input update
		if (Settings.metagame.singlePlayer != -1) {
			for (int i = 0; i < 6; i++) {
				if (Settings.metagame.inputDevices[i] != null) {
					if (playerSlots[i] != -1) {
						// A lone cY release, with no cX or cA in the same frame, leaves
						// single-player mode and returns the player to pedestal 0 with its first
						// pick.
						if (Settings.metagame.controlSets[i].cY.WasReleased && !jGrabDown[i] && !Settings.metagame.controlSets[i].cA.WasReleased) {
							DeactivateSinglePlayerMode();
						}
						// READY TOGGLE
						if (Settings.metagame.controlSets[i].cX.WasReleased && !jDashDown[i] && !Settings.metagame.controlSets[i].cY.WasReleased) {
							// In single-player mode this flips pedestal 1, because pedestal 0 was
							// set green on entry.
							if (readyUItexts[playerSlots[i]].color == Color.red) {
								readyUItexts[playerSlots[i]].color = Color.green;
							}
							else {
								readyUItexts[playerSlots[i]].color = Color.red;
							}
						}
						// Holding cB counts frames. At holdBack 10, 20, ... 60 the back text
						// toggles between its base scale and 1.25 times that, which makes it
						// pulse. On the next held frame after 60 the screen returns to the globe.
						if (Settings.metagame.controlSets[i].cB.IsPressed) {
							if (holdBack[i] < 60) {
								holdBack[i] += 1;
								float t = holdBack[i] / 10f;
								float f = Mathf.Floor(t);
								// holdBack / 10 equals its floor only for multiples of 10, and
								// those divisions are exact in float.
								if (t == f)
								{
									if (backText.localScale == backTextScale) {
										backText.localScale = backText.localScale * 1.25f;
									}
									else {
										backText.localScale = backTextScale;
									}
								}
							}
							else {
								globeControl.GoBackToGlobeFromLevelSetup();
								holdBack[i] = 0;
								backText.localScale = backTextScale;
							}
						}

						// Releasing cB resets the count, so the 60 frames must be held
						// continuously.
						if (Settings.metagame.controlSets[i].cB.WasReleased) {
							holdBack[i] = 0;
						}

						float moveX = Settings.metagame.controlSets[i].move.X;

						// A scroll fires once, on the frame the stick's X returns to exactly 0
						// after a nonzero value. A last value above 0 scrolls with reverse true
						// and below 0 without. Either way the player becomes not ready.
						if (Mathf.Abs(moveX) == 0f && lastJoyInput[i] != 0f) {
							if (lastJoyInput[i] > 0f) {
								readyUItexts[playerSlots[i]].color = Color.red;
								ScrollCharacters(i, true);
							}
							if (lastJoyInput[i] < 0f) {
								readyUItexts[playerSlots[i]].color = Color.red;
								ScrollCharacters(i);
							}
						}
						lastJoyInput[i] = moveX;
					}
					else {
						// A new player joining leaves the singleplayer mode
						if (Settings.metagame.controlSets[i].cA.WasReleased && !jGrabDown[i] && !Settings.metagame.controlSets[i].cY.WasReleased) {
							DeactivateSinglePlayerMode();
							// DeactivateSinglePlayerMode has just cleared every slot except the
							// single player's, so this controller counts as unseated and can join.
							if (playerSlots[i] == -1) {
								int availablePedestal = CheckFirstAvailablePedestal();
								if (availablePedestal != -1) {
									AssignPlayerToPedestal(availablePedestal, i);
								}
							}
						}
												
					}	// no player
				}
			}



		} else {

			for (int i = 0; i < 6; i++) {
				if (Settings.metagame.inputDevices[i] != null) {
					float moveX = Settings.metagame.controlSets[i].move.X;

					// -------  ASSIGN / DEASSIGN INPUT
					if (Settings.metagame.controlSets[i].cA.WasReleased && !jGrabDown[i] && !Settings.metagame.controlSets[i].cY.WasReleased) { // JOIN
						// cA acts as a toggle. An unseated controller takes the lowest free
						// pedestal, or nothing when all four are taken. A seated controller
						// leaves.
						if (playerSlots[i] == -1) {
							// FIND AN AVAILABLE PLAYER SPOT DONT DO THIS IF THERE'S NO AVAILABLE SPOTS
							int availablePedestal = CheckFirstAvailablePedestal();
							if (availablePedestal != -1) {
								AssignPlayerToPedestal(availablePedestal, i);
							}
						}
						else {
							RemovePlayerFromPedestal(i);
						}
					}

					// -------   READY TOGGLE
					if (Settings.metagame.controlSets[i].cX.WasReleased && (CountAssignedPlayers() > 0) && playerSlots[i] != -1 && !jUseDown[i]) {
						// CountAssignedPlayers returns one less than the number of seated
						// controllers, so here ready toggles only with at least two players
						// seated. A lone player is offered single-player mode by PollSinglePlayer
						// instead.
						if (readyUItexts[playerSlots[i]].color == Color.red) {
							readyUItexts[playerSlots[i]].color = Color.green;
						} else {
							readyUItexts[playerSlots[i]].color = Color.red;
						}
					}

					// ------ BACK TO GLOBE
					if (Settings.metagame.controlSets[i].cB.IsPressed) {
						if (holdBack[i] < 60) {
							holdBack[i] += 1;
							float t = holdBack[i] / 10f;
							float f = Mathf.Floor(t);
							if (t == f) {
								if (backText.localScale == backTextScale)
								{
									backText.localScale = backText.localScale * 1.25f;
								}
								else
								{
									backText.localScale = backTextScale;
								}
							}
						} else {
							globeControl.GoBackToGlobeFromLevelSetup();
							holdBack[i] = 0;
							backText.localScale = backTextScale;
						}
					}

					if (Settings.metagame.controlSets[i].cB.WasReleased) {
						holdBack[i] = 0;
					}


					if (playerSlots[i] != -1) {
						if (Mathf.Abs(moveX) == 0f && lastJoyInput[i] != 0f) {
							if (lastJoyInput[i] > 0f) {
								readyUItexts[playerSlots[i]].color = Color.red;
								ScrollCharacters(i, true);
							}
							if (lastJoyInput[i] < 0f) {
								readyUItexts[playerSlots[i]].color = Color.red;
								ScrollCharacters(i);
							}
						}
					}

					lastJoyInput[i] = moveX;

					// singlePlayer stays -1 in this branch until PollSinglePlayer enters
					// single-player mode; until then this runs once per connected controller each
					// frame.
					if (Settings.metagame.singlePlayer == -1) {
						PollSinglePlayer();
					}
				}		// Input device null

			}		// playerNro FOR LOOP
		}

		// This only arms the countdown; FixedUpdate runs it and keeps rechecking readiness.
		if (CheckIfPlayersReady() && !endStarted) {
			endStarted = true;
			endTimer = 0;
		}
	}


	int CountAssignedPlayers() {
		// Starting at -1 makes the result the seated count minus one: no one seated gives -1, two
		// seated gives 1.
		int count = -1;
		for(int i = 0; i < playerSlots.Length; i++)
        {
            if (playerSlots[i] != -1)
            {
				count++;
            }
        }
		return count;
	}

	int GetFirstPlayer()
	{
		// Returns the controller seated on pedestal 0, or -1; with no break in the loop, the
		// highest matching index wins.
		int firstPlayer = -1;

		for (int i = 0; i < playerSlots.Length; i++)
		{
			if (playerSlots[i] == 0)
			{
				firstPlayer = i;
			}
		}

		return firstPlayer;
	}

	public void ResetCharSelection()
	{
		// Clears single-player mode and all selections; only the first four characterAssignments
		// entries are reset, and the ready UIs built in Start are hidden rather than destroyed.
		Settings.metagame.singlePlayer = -1;

		for(int i = 0; i < 6; i++)
        {
			playerSlots[i] = -1;
        }

		for(int i = 0; i < 4; i++)
        {
			characterAssignments[i] = -1;
			// Destroyed objects stay in the arrays; Unity's overloaded null comparison reports
			// them as null once destruction completes at the end of the frame.
			if (controlHelpUIs[i] != null) { Destroy(controlHelpUIs[i].gameObject); }
			if (spawnedCharacters[i] != null) { Destroy(spawnedCharacters[i].gameObject); }
			if (readyUIs[i] != null) { readyUIs[i].gameObject.SetActive(false); readyUI2s[i].gameObject.SetActive(false); }
        }
    }

	void FixedUpdate()
	{
		// Runs the countdown one step per physics tick; at a 0.02 s fixed step, the 136 steps to
		// StartGame take about 2.7 s.
		if (endStarted)
		{
			string countDownText = Settings.languages.GetLocString(Settings.languages.language, "0092");
			// endTimer stops at 136, the value that reaches StartGame.
			if (endTimer < 136f) { endTimer++; } 
			// Step 1 shows "3" after localized string 0092. Steps 2 to 44 each grow the label 1%,
			// so by step 44 it is about 1.01^43 ≈ 1.53 times its size.
			if (endTimer == 1) { aborted = false; endCounter.gameObject.SetActive(true); endCounter.GetComponent<TextMeshProUGUI>().text = countDownText +"3"; endCounter.localScale = new Vector3(1f, 1f, 1f); }
			if ((endTimer < 45f) && (endTimer != 1)) { endCounter.localScale = endCounter.localScale * 1.01f; }
			// The same pattern repeats for "2" at step 45 and "1" at step 90, each followed by
			// growth up to the next reset.
			if (endTimer == 45) { endCounter.localScale = new Vector3(1f, 1f, 1f); endCounter.GetComponent<TextMeshProUGUI>().text = countDownText + "2"; }
			if ((endTimer < 90f) && (endTimer > 45f)) { endCounter.localScale = endCounter.localScale * 1.01f; }
			if (endTimer == 90) { endCounter.localScale = new Vector3(1f, 1f, 1f); endCounter.GetComponent<TextMeshProUGUI>().text = countDownText + "1"; }
			if ((endTimer < 135f) && (endTimer > 90f)) { endCounter.localScale = endCounter.localScale * 1.01f; }
			// From step 91 the fade gains 0.05 alpha per step, opaque after 20 steps if it starts
			// clear. Step 134 then shows the loading screens and clears the fade again.
			if (endTimer > 90) { fadeImage.color = fadeImage.color + new Color(0, 0, 0, 0.05f); }
			if (endTimer == 134) { loadingScreen.SetActive(true); loadingScreenBG.SetActive(true); fadeImage.color = new Color(1, 1, 1, 0); }
			if (endTimer == 135) { endCounter.gameObject.SetActive(false); }

			// Readiness is rechecked every step. A player unreadying, or interaction turning off,
			// aborts the countdown and hides the loading screens. aborted stays set until step 1
			// of the next run.
			if (!CheckIfPlayersReady())
			{
				loadingScreen.SetActive(false);
				loadingScreenBG.SetActive(false);
				aborted = true;
				fadeImage.color = new Color(1, 1, 1, 0);	// hide the fade
			}

			if (aborted) {
				endStarted = false;
				endCounter.gameObject.SetActive(false);
			}
			else if (endTimer > 135) {
				StartGame();
			}
		}


	}

	private IEnumerator Fade(float time)
	{
		float elapsedTime = 0f;
		// elapsedTime advances 0.01 per iteration whatever the real wait, so the loop runs time /
		// 0.01 times and adds time / 100 alpha each pass. For time 1 that is 100 passes of 0.01,
		// reaching full alpha, which the final line also forces.
		float perIteration = time / 100f;
		fadeImage.gameObject.SetActive(true);
		while (elapsedTime < time)
		{
			elapsedTime += 0.01f;
			fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, fadeImage.color.a + perIteration);
			yield return new WaitForSeconds(0.01f);
        }
		fadeImage.color = new Color(fadeImage.color.r, fadeImage.color.g, fadeImage.color.b, 1f);
    }

	void PollSinglePlayer()
	{
		// Counts seated controllers and keeps the last seated one as the single-player candidate.
		int playersCount = 0;
		int singlePlayerCandidate = -1; 

		for (int i = 0; i < playerSlots.Length; i++)
		{
			if (playerSlots[i] != -1)
			{
				playersCount++;
				singlePlayerCandidate = i;
			}
		}

		// With exactly one player seated, and seated on pedestal 0, the pedestal-0 label shows
		// localized string 0037, and that player's cY release enters single-player mode.
		if (playersCount == 1 && GetFirstPlayer() != -1) {	// SHOW SINGLEPLAYER ON/OFF
			readyUItexts[0].text = Settings.languages.GetLocString(Settings.languages.language, "0037");
                
			for (int i = 0; i < 6; i++) {
				// PICK SINGLEPLAYER
				if (singlePlayerCandidate == i && Settings.metagame.controlSets[i].cY.WasReleased) {
					SetupSinglePlayerMode(singlePlayerCandidate);
				}
			}
		}
		else {
			// SHOW READY / NOT READY
			readyUItexts[0].text = Settings.languages.GetLocString(Settings.languages.language, "0036");

			// Otherwise the label reverts to string 0036. If pedestal 0 is seated, its UI variant
			// for that controller is shown again and its helper switches to the Special button.
			int firstPlayer = GetFirstPlayer();
			FetchControlHelp controlHelper = null;
			if (firstPlayer != -1) {
				if (firstPlayer == 0 || firstPlayer == 5) {
					controlHelper = readyUIs[0].GetComponent<FetchControlHelp>();
					readyUIs[0].gameObject.SetActive(true);
					readyUItexts[0] = readyUIs[0].GetChild(0).GetComponent<TextMeshProUGUI>();
                }
                else {
					controlHelper = readyUI2s[0].GetComponent<FetchControlHelp>();
					readyUI2s[0].gameObject.SetActive(true);
					readyUItexts[0] = readyUI2s[0].GetChild(0).GetComponent<TextMeshProUGUI>();
				}
				controlHelper.buttonType = FetchControlHelp.ButtonType.Special;
				controlHelper.keyboardControllerNros[0] = firstPlayer;
				controlHelper.joypadControllerNros[0] = firstPlayer;
				controlHelper.CheckSystem();

			}
		}

	}

	/// <summary>
	/// A coroutine countdown on real time, using a legacy Text component and fixed English strings.
	/// Each number runs about 67 iterations of 0.01 s, and the label grows 1.5% per iteration.
	/// </summary>
	IEnumerator EndSetup()
	{
		bool aborted = false;
		endCounter.gameObject.SetActive(true);
		endCounter.GetComponent<Text>().text = "Starts in...3";
		endCounter.localScale = new Vector3(1f, 1f, 1f);
		for (float t = 0.0f; t < 1.0f; t += 0.015f)
		{
			endCounter.localScale = endCounter.localScale * 1.015f;
			// break leaves only the current number's loop. Once aborted is set it stays set, so
			// later numbers still start, and the coroutine ends by clearing endStarted instead of
			// starting the game.
			if (!CheckIfPlayersReady())
			{
				aborted = true;
				break;
			}
			yield return new WaitForSecondsRealtime(0.01f);
		}

		endCounter.localScale = new Vector3(1f, 1f, 1f);
		endCounter.GetComponent<Text>().text = "Starts in...2";
		for (float t = 0.0f; t < 1.0f; t += 0.015f)
		{
			endCounter.localScale = endCounter.localScale * 1.015f;
			if (!CheckIfPlayersReady())
			{
				aborted = true;
				break;
			}
			yield return new WaitForSecondsRealtime(0.01f);
		}

		endCounter.localScale = new Vector3(1f, 1f, 1f);
		endCounter.GetComponent<Text>().text = "Starts in...1";
		for (float t = 0.0f; t < 1.0f; t += 0.015f)
		{
			endCounter.localScale = endCounter.localScale * 1.015f;
			if (!CheckIfPlayersReady())
			{
				aborted = true;
				break;
			}
			yield return new WaitForSecondsRealtime(0.01f);
		}

		endCounter.gameObject.SetActive(false);

		if (aborted) {
			endStarted = false;
		}
		else {
			StartGame();
		}

	}

	void SetupSinglePlayerMode(int sp)
	{
		// The controller moves to pedestal 1 while its pedestal-0 character stays spawned but is
		// parked as 1000. AssignPlayerToPedestal therefore spawns a different model for pedestal
		// 1, and CheckIfPlayersReady counts both pedestals.
		Settings.metagame.singlePlayer = sp;

		// Assign player into pedestal2's slot
		playerSlots[sp] = 1;
		for (int i = 0; i < characterAssignments.Length; i++) { if (characterAssignments[i] == sp) { characterAssignments[i] = 1000; } }	// OUT-REMOVE THE OLD ASSIGNMENT
		AssignPlayerToPedestal(1, sp);
		// Pedestal 0 is marked ready automatically, so the countdown waits only on the player
		// readying pedestal 1.
		readyUItexts[0].color = Color.green;					// SET P1 READY
		readyUItexts[1].color = Color.red;						// SET P2 NOT READY
		controlHelpUIs[1].gameObject.SetActive(false);			// HIDE HELPERS FOR P2

	}


	IEnumerator WaitForAWhile()
	{
		// Blocks all input in Update for 0.05 s of scaled time.
		interactable = false;
		yield return new WaitForSeconds(0.05f);
		interactable = true;
	}

	void DeactivateSinglePlayerMode()
	{
		readyUItexts[0].text = "Single-Player";
		// Removes the pedestal-1 character and UI and puts the slot back to 0. The parked 1000
		// entry then returns to this controller, so the player is back on pedestal 0 with the
		// first pick.
		RemovePlayerFromPedestal(Settings.metagame.singlePlayer, true);

		for (int i = 0; i < characterAssignments.Length; i++) { if (characterAssignments[i] == 1000) { characterAssignments[i] = Settings.metagame.singlePlayer; } }

		// Every other slot is cleared, so the controller whose cA release triggered this call sees
		// itself as unseated.
		for (int i = 0; i < playerSlots.Length; i++) {
			if (i !=  Settings.metagame.singlePlayer) {
				playerSlots[i] = -1;
			}
		}

		Settings.metagame.singlePlayer = -1;

	}


	void StartGame()
	{
		// Clears the four game slots that the loops below refill in order.
		Settings.metagame.playerSlots[0] = -1;
		Settings.metagame.playerSlots[1] = -1;
		Settings.metagame.playerSlots[2] = -1;
		Settings.metagame.playerSlots[3] = -1;

		// Multiplayer
		if (Settings.metagame.singlePlayer == -1) {
			int cCount = 0;
			// Controllers are taken in index order, so game slots follow controller number, not
			// pedestal. For example, with controllers 2 and 0 seated, slot 0 gets controller 0 and
			// slot 1 gets controller 2, each with the character it owns.
			for (int i = 0; i <= 5; i++)
            {
                if (playerSlots[i] != -1)
                {
                    Settings.metagame.playerSlots[cCount] = i;
					Debug.Log("Player in slot " + i);

					for (int j = 0; j < characterAssignments.Length; j++)
                    {
                        if (characterAssignments[j] == i)
                        {
							string name = spawnedCharacters[j].name;
							// Drops the last 17 characters of the instance name; Substring throws
							// for a name shorter than 17.
							name = name.Substring(0, name.Length - 17);
							Settings.metagame.charactersSelected[cCount] = name;
						}
                    }
					cCount++;
                }
            }
		}

		// Singleplayer
		else {
			// Get the 2 characters in
			GameObject[] twoSpawnedCharacters = new GameObject[2];
			int index = 0;
			// Gathers the non-null spawned characters in model-index order into the two-entry
			// array.
			for (int i = 0; i < spawnedCharacters.Length; i++)
			{
				if (spawnedCharacters[i] != null)
				{
					twoSpawnedCharacters[index] = spawnedCharacters[i];
					index++;
				}
			}

			int count = 0;
			// Each -1 entry gives one pass, which writes the single-player controller and the next
			// gathered character. With four model entries, one owned by the player and one parked
			// at 1000, that makes two passes.
			for (int i = 0; i < characterAssignments.Length; i++)
			{
				if (characterAssignments[i] == -1)
				{
					Settings.metagame.playerSlots[count] = Settings.metagame.singlePlayer;
					string name = twoSpawnedCharacters[count].name;
					name = name.Substring(0, name.Length - 17);
					Settings.metagame.charactersSelected[count] = name;
					count++;
				}
			}

		}

		// A visible, non-empty debug field overrides the level, and Int32.Parse throws on
		// non-numeric text. Otherwise the level number comes from the Airport component on the
		// globe's selected site.
		if (debugLevelField.gameObject.activeSelf && debugLevelField.text != string.Empty)
		{
			int debuglevel = Int32.Parse(debugLevelField.text);
			Settings.level = new Settings.Level(debuglevel);
			Settings.metagame.lastPlayedLevel = debuglevel;

		} else {
			Settings.metagame.lastPlayedLevel = globeControl.selectedSite.GetComponent<Airport>().levelnum;
		}

		SceneManager.LoadScene("level_01");
	}



	bool CheckIfPlayersReady() {
		// While interaction is off, every ready text is forced red, so opening the tutorial
		// unreadies everyone and aborts a running countdown.
		if (!interactable) {
			foreach (TextMeshProUGUI r in readyUItexts) { r.color = Color.red; }
			return false;
		}
		// NOTE ! modified to take readyUIs 1 and 6 account for singleplayer

		int amountSelectedPlayers = 0;
		bool ready = true;
		// A pedestal counts when either UI variant is shown. Every counted pedestal must be green,
		// and at least one must be counted.
		for (int i = 0; i < readyUItexts.Length; i++) {
			if (readyUIs[i].gameObject.activeSelf || readyUI2s[i].gameObject.activeSelf) {
				amountSelectedPlayers++;
				if (readyUItexts[i].color == Color.red) { ready = false; }
			}
		}

		if (amountSelectedPlayers == 0) {
			ready = false; 
		}

		return ready;
	}

	// Returns the first available pedestal number (corresponding to the pedestal transforms in world space)
	int CheckFirstAvailablePedestal() {
		// pedestal slots = 4
		bool[] availableSlots = new bool[4];

		// A pedestal is free when no controller's playerSlots value equals its index. The lowest
		// free index from 0 to 3 is returned, or -1 when all four are taken.
		for (int i = 0; i < availableSlots.Length; i++) {
			availableSlots[i] = true;
		
			for (int j = 0; j < playerSlots.Length; j++) {
				if (playerSlots[j] == i) {
					availableSlots[i] = false;
				}
			}
		}

		for (int i = 0; i < availableSlots.Length; i++) {
			if (availableSlots[i]) { 
				return i; 
			}
		}

		return -1;
	}

	// link player controller to pedestal
	void AssignPlayerToPedestal(int pedestalNro, int playerNro) {
		// SOUND
		audioSources[playerNro].clip = activateCharSound;
		audioSources[playerNro].Play();

        // UI

		FetchControlHelp helper = null;
		// Controllers 0 and 5 use the first UI variant, with background sprite 0 or 1
		// respectively; controllers 1 to 4 use the second. readyUItexts is re-pointed so later
		// color checks read the shown text.
		if (playerNro == 0 || playerNro == 5)
		{
			helper = readyUIs[pedestalNro].GetComponent<FetchControlHelp>();
			readyUIs[pedestalNro].gameObject.SetActive(true);
           	readyUItexts[pedestalNro] = readyUIs[pedestalNro].GetChild(0).GetComponent<TextMeshProUGUI>();
			if(playerNro == 0)
            {
				readyUIs[pedestalNro].GetComponentInChildren<Image>().sprite = readyUIbgs[0];
            }
            else
            {
				readyUIs[pedestalNro].GetComponentInChildren<Image>().sprite = readyUIbgs[1];
			}

        }
        else
        {
			helper = readyUI2s[pedestalNro].GetComponent<FetchControlHelp>();
            readyUI2s[pedestalNro].gameObject.SetActive(true);
			readyUItexts[pedestalNro] = readyUI2s[pedestalNro].GetChild(0).GetComponent<TextMeshProUGUI>();

		}
		readyUItexts[pedestalNro].transform.localPosition = new Vector3(readyUItexts[pedestalNro].transform.localPosition.x, readyUItexts[pedestalNro].transform.localPosition.y, 0f);
		// A newly seated player always starts not ready.
		readyUItexts[pedestalNro].color = Color.red;

		// Pedestal 0's helper shows the Use button and every other pedestal's shows Special, each
		// bound to this controller.
		if (pedestalNro == 0)
		{
			helper.buttonType = FetchControlHelp.ButtonType.Use;
			helper.keyboardControllerNros[0] = playerNro;
			helper.joypadControllerNros[0] = playerNro;
			helper.CheckSystem();
		}
		else
        {
			helper.buttonType = FetchControlHelp.ButtonType.Special;
			helper.keyboardControllerNros[0] = playerNro;
			helper.joypadControllerNros[0] = playerNro;
			helper.CheckSystem();
        }

        // Instantiate controlhelpUI
        GameObject c;
        // Control help prefab 0 goes to controller 0, prefab 1 to controller 5, and prefab 2 to
        // every other controller.
        switch (playerNro)
        {
            case 0:
                c = controlHelpUIprefabs[0];
                break;
            case 5:
                c = controlHelpUIprefabs[1];
                break;
            default:
                c = controlHelpUIprefabs[2];
                break;
        }

		controlHelpUIs[pedestalNro] = Instantiate(c, playerPedestals[pedestalNro].transform.position, Quaternion.identity).transform;
		controlHelpUIs[pedestalNro].SetParent(worldspaceCanvas);
		controlHelpUIs[pedestalNro].eulerAngles = controlHelpUIs[pedestalNro].eulerAngles + new Vector3(0f, 180f, 0f);
		controlHelpUIs[pedestalNro].gameObject.SetActive(true);
		controlHelpUIs[pedestalNro].position = playerPedestals[pedestalNro].transform.position + new Vector3(0f, 5f, 0f);

		// Only controllers 1 to 4 bind their joystick-specific helpers to the controller number.
		if (playerNro > 0 && playerNro < 5)
		{
			FetchControlHelp_forSpesificJoy[] fetchSpecifics = controlHelpUIs[pedestalNro].GetComponentsInChildren<FetchControlHelp_forSpesificJoy>();
			foreach (FetchControlHelp_forSpesificJoy f in fetchSpecifics)
			{
				f.SetPlayerNro(playerNro);
			}
		}

		// Link the player controller to the pedestal
		playerSlots[playerNro] = pedestalNro;

		// CHARACTERMODEL SELECT LOGIC
		int characterModel = CheckFirstAvailableCharacter();
		GameObject pc = Instantiate(characterModels[characterModel], playerPedestals[pedestalNro].transform.position + new Vector3(0f, 0.25f, 0f), Quaternion.identity);
		Animator anim = pc.GetComponentInChildren<Animator>();
		anim.SetFloat("happiness", 0.7f);
		anim.SetBool("characterselect", true);
		characterAssignments[characterModel] = playerNro;
		spawnedCharacters[characterModel] = pc;
	}

	/// <summary>
	/// The controller must be seated, because playerSlots[playerNro] is used as a pedestal index
	/// before it is changed.
	/// </summary>
	public void RemovePlayerFromPedestal(int playerNro, bool singlePlayer = false) {
		// SOUND
		audioSources[playerNro].clip = deactivateCharSound;
		audioSources[playerNro].Play();

		// Destroy controlHelper
		Destroy(controlHelpUIs[playerSlots[playerNro]].gameObject); 

		// UI
		if (!singlePlayer) {
			// A normal leave hides this pedestal's UI, sets every pedestal not ready, clears the
			// slot and destroys each character the controller owns.
			readyUIs[playerSlots[playerNro]].gameObject.SetActive(false);
			readyUI2s[playerSlots[playerNro]].gameObject.SetActive(false);
			foreach (TextMeshProUGUI r in readyUItexts) { r.color = Color.red; }

			// LOGIC
			playerSlots[playerNro] = -1;
			for (int i = 0; i < characterAssignments.Length; i++) {
				if (characterAssignments[i] == playerNro) {
					characterAssignments[i] = -1;
					Destroy(spawnedCharacters[i]);
					spawnedCharacters[i] = null;
				}
			}
		}
		// IF SINGLEPLAYER: DEACTIVATES THE 2ND PLAYER UI AND READYUITEXT[1], 
		// CLEARS THE 2ND LOCATION'S CHARACTERMODEL, ASSIGNS 1ST CHARACTERMODEL LOCATION

		else {
			readyUIs[playerSlots[playerNro]].gameObject.SetActive(false);
			readyUI2s[playerSlots[playerNro]].gameObject.SetActive(false);
			readyUItexts[playerSlots[playerNro]].color = Color.red;
			readyUItexts[0].color = Color.red;
			// The slot returns to pedestal 0, where the parked character stands.
			playerSlots[playerNro] = 0;

			int slot = -1;
			float compX = 10000f;
			// Among entries owned by this controller whose character lies at x below 10000, the
			// highest index is chosen. In single-player mode the pedestal-0 pick is stored as
			// 1000, so only the pedestal-1 character matches.
			for (int i = 0; i < characterAssignments.Length; i++) {
				if (characterAssignments[i] == playerNro) {
					if (spawnedCharacters[i].transform.position.x < compX) {
						slot = i;
					}
				}
			}
			characterAssignments[slot] = -1;
			Destroy(spawnedCharacters[slot]);
			spawnedCharacters[slot] = null;

		}

	}

	int CheckFirstAvailableCharacter() {
		// Availability comes from spawnedCharacters, so a model parked as 1000 still counts as
		// taken; the result is -1 when every model is spawned.
		bool[] availableSlots = new bool[characterModels.Length];

		for (int i = 0; i < availableSlots.Length; i++) {
			availableSlots[i] = true;
			if (spawnedCharacters[i] != null) {
				availableSlots[i] = false;
			}
		}

		for (int i = 0; i < availableSlots.Length; i++) {
			if (availableSlots[i]) { 
				return i; 
			}
		}

		return -1;
	}

	int ScrollCharacters(int playerNro, bool reverse = false) {
		// PLAY SOUND
		audioSources[playerNro].clip = shuffleCharSound;
		audioSources[playerNro].Play();

		// Finds the model this controller owns, then searches from it for the next -1 entry,
		// wrapping around. For example, with entries [2, -1, 0, -1] and controller 0 owning index
		// 2, forward picks 3 and reverse picks 1.
		int currentlyAssigned = -1;
		for (int i = 0; i < characterAssignments.Length; i++) {
			if (characterAssignments[i] == playerNro) {
				currentlyAssigned = i;
			}
		}

		if (reverse) {
			for (int i = currentlyAssigned; i >= 0; i--) {
				if (characterAssignments[i] == -1) {
					SwitchCharacter(playerNro, currentlyAssigned, i);
					return 1;
				}
			}
			
			for (int j = characterAssignments.Length-1; j > currentlyAssigned; j--) {
				if (characterAssignments[j] == -1) {
					SwitchCharacter(playerNro, currentlyAssigned, j);
					return 1;
				}
			}
		}
		else {
			for (int i = currentlyAssigned; i < characterAssignments.Length; i++) {
				if (characterAssignments[i] == -1) {
					SwitchCharacter(playerNro, currentlyAssigned, i);
					return 1;
				}
			}
			
			for (int j = 0; j < currentlyAssigned; j++) {
				if (characterAssignments[j] == -1) {
					SwitchCharacter(playerNro, currentlyAssigned, j);
					return 1;
				}
			}
		}
		// -1 means no model was free and nothing switched, though the shuffle sound has already
		// played.
		return -1;
	}

	void SwitchCharacter(int playerNro, int oldC, int newC) {
		// The old entry is freed but not nulled; CheckFirstAvailableCharacter sees it as free only
		// once Unity reports the destroyed object as null. The new model spawns on this
		// controller's pedestal.
		Destroy(spawnedCharacters[oldC]);
		characterAssignments[oldC] = -1;
		GameObject pc = Instantiate(characterModels[newC], playerPedestals[playerSlots[playerNro]].transform.position + new Vector3(0f, 0.25f, 0f), Quaternion.identity);
		Animator anim = pc.GetComponentInChildren<Animator>();
		anim.SetFloat("happiness", 0.7f);
		anim.SetBool("characterselect", true);
		characterAssignments[newC] = playerNro;
		spawnedCharacters[newC] = pc;
	}
}
