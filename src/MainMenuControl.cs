/*
 * Runs a game's main menu. On wake it loads saved volume, quality, language and save-slot state
 * from FileBasedPrefs. FixedUpdate then plays a staged splash sequence (video, fade, logo
 * animation, fade-out) that ends with the menu in "main" mode. Update polls up to six input slots
 * from Settings.metagame: axis releases become one-step cursor moves, and cA presses become clicks
 * on the button under the cursor, with the string field mode choosing which button array and
 * movement rules apply. SnapCursorToButton moves the cursor and swaps the highlighted label font
 * or erase sprite, and FixedUpdate pulses the scale of whatever is selected.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using InControl;
using TMPro;
using UnityEngine.Video;
using UnityEngine.Audio;
using Steamworks;

/// <summary>
/// mode, cursorIndex and playXindex together pick the selected button, and selectedLabel or
/// selectedImage hold what SnapCursorToButton must restore on the next move.
/// </summary>
public class MainMenuControl : MonoBehaviour {
	/// <summary>
	/// Update compares this against "main", "exit", "play", "settings", "eraseprompt",
	/// "resoprompt", "credits" and "RemotePlayInfo", and sets "switchkeys". The comparisons are
	/// exact and case-sensitive, so a value spelled any other way matches no branch and no
	/// navigation runs.
	/// </summary>
	public string mode = "main";
	public Vector2 cursorSpot = new Vector2(1,2);
	public UnityEngine.UI.Text eraseText;
	public GameObject erasePanel;
	public GameObject resoPanel;
	public AudioMixer audioMixer;
	public RectTransform cursor;
	/// <summary>
	/// Index into the button array of the current mode; each mode's navigation applies its own
	/// upper bound to it.
	/// </summary>
	public int cursorIndex = 0;
	public int resoPromptPos = 0;
	public Text resopromptText;
	public Resolution oldResolution;
	public Slider qualitySlider;
	public Slider musicSlider;
	public Slider soundSlider;
	public VideoPlayer videoPlayer;
	public AudioSource shuffle;
	public AudioSource select;
	public GameObject switchKmenu;

	public FetchControlHelp fetchControlHelp;
	/// <summary>
	/// Last axis value whose magnitude passed 0.25; its sign gives the direction. A move is applied
	/// only once every axis is back inside that dead zone, and then this is reset to 0.
	/// </summary>
	private float previousAxisPress;

	private int delay = 0;

	/// <summary>
	/// True when the latest axis past the dead zone was vertical, so previousAxisPress is read as
	/// up/down rather than left/right.
	/// </summary>
	private bool yPress = false;

	public Image fadeImage;
	/// <summary>
	/// Shown one at a time; currentCreditScreen is the index of the visible one.
	/// </summary>
	public GameObject[] creditScreens;

	public GameObject remotePlayScreen;

	private int currentCreditScreen = 0;
	public TextMeshProUGUI languageText;

	public Image publisherSplash;
	public Image companyFadeMask;
	public Image[] companyLogoParts;
	public Image companyLogoBG;
	public Animation companyLogoAnimation;
	private bool soundEffectPlayed;


	private float splashTimer = 0.0f;

	/// <summary>
	/// Splash stage: 1 waits on the video, 3 fades the mask, 4 plays the logo animation, 5 fades
	/// the logo out, and anything above 5 means done. Stage 1 jumps straight to 3.
	/// </summary>
	public int splashStage = 1;

	public Sprite cursorSprite;
	public Sprite cursorFlipSprite;
	private Image cursorImage;

	public GameObject exitPrompt;
	public GameObject mainmenuScreen;
	public GameObject settingsScreen;
	public GameObject playScreen;

	private bool buttonProcessedInThisFrame = false;

	/// <summary>
	/// 0 while the cursor is on the load column in "play" mode, 1 while on the erase column.
	/// </summary>
	public int playXindex;

	public int saveSlotToErase = -1;

	/// <summary>
	/// Settings.languages must exist before CalculateStarAmounts and CheckEraseButtons read
	/// localized strings. CheckEraseButtons runs last, so empty slots end up with the empty-save
	/// label whatever CalculateStarAmounts wrote.
	/// </summary>
	private void Awake() {
		Cursor.visible = false;
		Settings.level = new Settings.Level(1);
		if(Settings.languages == null) {
			Settings.languages = new Settings.Localization();
		}
		Screen.fullScreen = true;

		// When the splash was already shown, the video and logo animation are skipped and the
		// sequence starts at the stage-5 fade-out.
		if(Settings.splashShown) {
			splashStage = 5;
		}
		else {
			videoPlayer.gameObject.SetActive(true);
			videoPlayer.url = Application.dataPath + "/StreamingAssets/ae_logoanimation_preview.mp4";
			videoPlayer.Play();
		}
		

		if(Settings.inControlObject == null) {
			Settings.inControlObject = Instantiate(Resources.Load<GameObject>("InControl/InControl"));
		}
		// Highlights the first main-menu button so the cursor starts where cursorIndex 0 points.
		SnapCursorToButton(mainmenutButtons[0]);

		CalculateStarAmounts();
		// A stored quality of 0, also returned when the key is missing, is treated as a first run:
		// quality becomes 3, the current metagame volumes are saved, and showRemotePlayinfo makes
		// the end of the splash click mainmenutButtons[3]. Otherwise the saved volumes and quality
		// are loaded and the quality level is applied.
		if(FileBasedPrefs.GetInt("GraphicsQuality_", 0) == 0) {
			showRemotePlayinfo = true;
			FileBasedPrefs.SetInt("GraphicsQuality_", 3);
			qualitySlider.value = FileBasedPrefs.GetInt("GraphicsQuality_", 0);
			FileBasedPrefs.SetFloat("MusicVolume",Settings.metagame.musicVolume);
			FileBasedPrefs.SetFloat("SoundVolume",Settings.metagame.soundVolume);
		}
		else {
			Settings.metagame.musicVolume = FileBasedPrefs.GetFloat("MusicVolume",0f);
			Settings.metagame.soundVolume = FileBasedPrefs.GetFloat("SoundVolume",0f);
			qualitySlider.value = FileBasedPrefs.GetInt("GraphicsQuality_", 0);
			UnityEngine.QualitySettings.SetQualityLevel((int)qualitySlider.value,true);
		}
		Debug.Log("metagame music volume "+Settings.metagame.musicVolume);

		// Both branches have written the volume keys by now, so on a first run the sliders show
		// the volumes just saved.
		musicSlider.value = FileBasedPrefs.GetFloat("MusicVolume",0f);
		soundSlider.value = FileBasedPrefs.GetFloat("SoundVolume",0f);
		languageText.text = Settings.languages.language;
		CheckEraseButtons();//also checks save slots
		// Cached because Update sets its sprite every frame.
		cursorImage = cursor.GetComponent<Image>();
		StartCoroutine(InitializeHelp());
	}

	/// <summary>
	/// Pushes the volumes loaded in Awake into the mixer; audioMixer must expose parameters named
	/// "musicVol" and "soundVol".
	/// </summary>
	private void Start() {
		audioMixer.SetFloat("musicVol", Settings.metagame.musicVolume);
		audioMixer.SetFloat("soundVol", Settings.metagame.soundVolume);
	}

	/// <summary>
	/// For each of the six slots that has a device and a saved "Bindings_" + i string (e.g.
	/// "Bindings_2"), loads that string into its ControlSet. If cA still has no bindings, the slot
	/// is rebuilt: slot 0 gets ControlSet(0, null), slot 5 a new InputDevice and ControlSet(5,
	/// null), and slots 1–4 a new InputDevice and ControlSet(1, null). Each rebuilt set listens
	/// with controllers excluded and modifiers treated as keys in their own right.
	/// </summary>
	IEnumerator InitializeHelp() {

		for(int i = 0 ; i<6 ; i++) {
			if(Settings.metagame.inputDevices[i] != null && FileBasedPrefs.HasKey("Bindings_" + i)) {
				string savedBindings = FileBasedPrefs.GetString("Bindings_" + i, string.Empty);
				Settings.metagame.controlSets[i].Load(savedBindings);
				if(Settings.metagame.controlSets[i].cA.Bindings.Count == 0) {
					if(i == 0) {
						Settings.metagame.controlSets[0] = new ControlSet(0 , null);
						Settings.metagame.controlSets[0].ListenOptions = new BindingListenOptions();
						Settings.metagame.controlSets[0].ListenOptions.IncludeControllers = false;
						Settings.metagame.controlSets[0].ListenOptions.IncludeModifiersAsFirstClassKeys = true;
					}
					if(i == 5) {
						Settings.metagame.inputDevices[5] = new InputDevice();
						Settings.metagame.controlSets[5] = new ControlSet(5 , null);
						Settings.metagame.controlSets[5].ListenOptions = new BindingListenOptions();
						Settings.metagame.controlSets[5].ListenOptions.IncludeControllers = false;
						Settings.metagame.controlSets[5].ListenOptions.IncludeModifiersAsFirstClassKeys = true;
					}
					if(i>0 && i<5) {
						Settings.metagame.inputDevices[i] = new InputDevice();
						Settings.metagame.controlSets[i] = new ControlSet(1 , null);
						Settings.metagame.controlSets[i].ListenOptions = new BindingListenOptions();
						Settings.metagame.controlSets[i].ListenOptions.IncludeControllers = false;
						Settings.metagame.controlSets[i].ListenOptions.IncludeModifiersAsFirstClassKeys = true;
					}
				}
			}
		}
		// fetchControlHelp is enabled only one second after the bindings above are loaded.
		yield return new WaitForSeconds(1f);
		fetchControlHelp.enabled = true;
	}

	/// <summary>
	/// For each of the three load buttons whose label is not the localized empty-save text, sums
	/// the saved values of levels 0–29 under keys like "Level7_1" (level 7, slot 1). Entries of -1
	/// are skipped and missing keys count as 0. The label becomes the localized stars word, the
	/// 1-based slot number and the total over 81, e.g. "&lt;stars&gt; 2: 45/81", and child 0 is
	/// shown.
	/// </summary>
	public void CalculateStarAmounts() {
		string labelEmptySave = Settings.languages.GetLocString(Settings.languages.language, "0004");
		string starsText = Settings.languages.GetLocString(Settings.languages.language, "0008");
		for(int i = 0; i<3; i++) {
			if(loadButtons[i].GetChild(1).GetComponent<TextMeshProUGUI>().text != labelEmptySave) {
				int amountOfStars = 0;
				for(int j = 0; j<30; j++) {
					if(FileBasedPrefs.GetInt("Level" + j+"_"+i,0) != -1) {
						amountOfStars += FileBasedPrefs.GetInt("Level" + j+"_"+i,0);
					}
				}
				loadButtons[i].GetChild(1).GetComponent<TextMeshProUGUI>().text = starsText + " "+(i+1).ToString()+": "+amountOfStars.ToString() + "/81";
				loadButtons[i].GetChild(0).gameObject.SetActive(true);
			}
		}

	}

	public TMP_FontAsset highlightedFont;
	public TextMeshProUGUI selectedLabel;

	public Image selectedImage;
	public TMP_FontAsset oldFont;
	public Vector3 oldFontScaling;
	public int blinkCounter = 0;
	public Sprite eraseSelectedSprite;
	public Sprite eraseUnselectedSprite;

	/// <summary>
	/// Runs per physics step, so the blink pulse and every splash timer below advance per fixed
	/// step, not per rendered frame.
	/// </summary>
	private void FixedUpdate() {
		if(selectedLabel != null) {
			// blinkCounter cycles from 0 to 20. At 0–9 the label keeps its saved scale and at
			// 10–20 it shrinks to 85%, a 21-step pulse. SnapCursorToButton resets the counter to
			// 0, so a new selection starts at full size.
			blinkCounter++;
			if(blinkCounter > 20) {
				blinkCounter = 0;
			}
			if(blinkCounter < 10) {
				selectedLabel.transform.localScale = oldFontScaling;
			}
			else {
				selectedLabel.transform.localScale = oldFontScaling * 0.85f;
			}
		}
		if(selectedImage != null) {
			// Erase-button images use the same counter but grow to 115% instead of shrinking.
			blinkCounter++;
			if(blinkCounter > 20) {
				blinkCounter = 0;
			}
			if(blinkCounter < 10) {
				selectedImage.transform.localScale = oldFontScaling;
			}
			else {
				selectedImage.transform.localScale = oldFontScaling * 1.15f;
			}
		}
		if(splashStage > 5) {
            return;
		}

        // Stage 1 adds 0.1 per step and waits until the video has stopped and the timer passes
        // 2.0, about 20 steps. It then hides the video and moves to stage 3.
        if(splashStage == 1) {
			splashTimer += 0.1f;
			if(!videoPlayer.isPlaying && splashTimer > 2.0f) {
				videoPlayer.gameObject.SetActive(false);
				splashTimer = 0.0f;
				splashStage = 3;
			}
		}
		// Stage 3 lowers the fade mask's alpha by 0.02 per step from 1. Once the timer passes
		// 0.98, about 50 steps, the mask is made fully clear and the logo animation starts.
		if(splashStage == 3) {
			splashTimer += 0.02f;
			companyFadeMask.color = new Color(0,0,0,1 - splashTimer);
			if(splashTimer > 0.98f) {
				companyFadeMask.color = new Color(0,0,0,0);
				splashTimer = 0.0f;
				splashStage = 4;
				companyLogoAnimation.Play();
			}
		}
		// Stage 4 counts 0.01 per step. The logo's sound plays once after about 25 steps, with
		// soundEffectPlayed stopping repeats. After about 100 steps the logo animation stops, this
		// object's own Animation plays and propsAnimator is enabled.
		if(splashStage == 4) {
			splashTimer += 0.01f;
			if(splashTimer > 0.25f && !soundEffectPlayed) {
				soundEffectPlayed = true;
				companyLogoAnimation.GetComponent<AudioSource>().Play();
			}
			if(splashTimer > 1.0f) {
				splashTimer = 0.0f;
				splashStage = 5;
				companyLogoAnimation.Stop();
				GetComponent<Animation>().Play();
				propsAnimator.enabled = true;
			}
		}
		// Stage 5 fades the logo background by 0.02 per step while the logo parts fade twice as
		// fast: at timer 0.3 the background alpha is 0.7 and the parts' 0.4. Once the first part's
		// alpha is no longer above 0, every part is set to 0.
		if(splashStage == 5) {
			splashTimer += 0.02f;
			companyLogoBG.color = new Color(0,0,0,1 - splashTimer);
			if(companyLogoParts[0].color.a > 0.0f) {
				for(int i = 0; i< companyLogoParts.Length; i++) {
					companyLogoParts[i].color = new Color(1.0f,1.0f,1.0f, 1 - (splashTimer*2.0f));
				}
			}
			else {
				for(int i = 0; i< companyLogoParts.Length; i++) {
					companyLogoParts[i].color = new Color(1.0f,1.0f,1.0f, 0.0f);
				}
			}
			// On finishing, the splash objects are hidden, the menu's AudioSource plays, input is
			// enabled in "main" mode, and Settings.splashShown makes later loads of the scene
			// start at stage 5.
			if(splashTimer > 0.98f) {

				splashStage = 6;
				companyFadeMask.gameObject.SetActive(false);
				for(int i = 0; i< companyLogoParts.Length; i++) {
					companyLogoParts[i].gameObject.SetActive(false);
				}
				companyLogoBG.gameObject.SetActive(false);
				GetComponent<AudioSource>().Play();
				interactive = true;
				mode = "main";
				Settings.splashShown = true;
				if(showRemotePlayinfo) {
					UnityEngine.UI.Button b = mainmenutButtons[3].GetComponent<UnityEngine.UI.Button>();
					if(b != null) {
						b.onClick.Invoke();
					}
				}
			}
		}
	}

	public Animator propsAnimator;

	/// <summary>
	/// While false, Update returns right after the debug keys and handles no menu input.
	/// </summary>
	public bool interactive = true;

	private bool showRemotePlayinfo = false;

	/// <summary>
	/// Handles, in order, debug keys, Escape, per-slot select and cA presses, and then axis
	/// navigation for the current mode. A return after a cA click skips all later slots and
	/// navigation for that frame.
	/// </summary>
	private void Update() {
		bool isLoaded = SteamUserStats.RequestCurrentStats();
		// Two-key chords fire on release of the second key while the first is held: 5 then 6
		// resets Steam stats and achievements, and 6 then 7 deletes all FileBasedPrefs. Releasing
		// 9, 4 or 3 alone triggers the other actions.
		if(Settings.metagame.debugButtonsOn) {
			if(Input.GetKey(KeyCode.Alpha5) && Input.GetKeyUp(KeyCode.Alpha6)) {
				SteamUserStats.ResetAllStats(true);
				Debug.Log("ach reset");
				SteamUserStats.StoreStats();
			}
			if(Input.GetKey(KeyCode.Alpha6) && Input.GetKeyUp(KeyCode.Alpha7)) {
				Debug.Log("prefs reset");
				FileBasedPrefs.DeleteAll();
			}
			if(Input.GetKeyUp(KeyCode.Alpha9)) {
				GetComponent<MainMenuButtonFunctions>().TestSave2();
			}
			if(Input.GetKeyUp(KeyCode.Alpha4)) {
				Settings.metagame.printLogOnScreen = true;
			}
			if(Input.GetKeyUp(KeyCode.Alpha3)) {
				Debug.Log(Settings.metagame.controlSets[0].cA.Bindings[0].Name);
			}
		}
		if(!interactive) {
			return;
		}
		
		
		// Outside the erase, resolution and credits prompts, Escape closes an open exit prompt and
		// restores timeScale 1. Otherwise, with time running, it opens the exit prompt from "main"
		// and pauses time, or closes the remote-play screen. The timeScale check stops a paused
		// menu from opening the prompt again.
		if(Input.GetKeyUp(KeyCode.Escape)) {
			if(mode != "eraseprompt" && mode != "resoprompt" && mode != "credits") {
				if(exitPrompt.activeSelf) {
					mode = "main";
					Time.timeScale = 1;
					exitPrompt.SetActive(false);
				}
				else if(Time.timeScale != 0) {
					if(mode == "main") {
						mode = "exit";
						Time.timeScale = 0;
						exitPrompt.SetActive(true);
					}
					if(mode == "RemotePlayInfo") {
						remotePlayScreen.SetActive(false);
						mode = "main";
					}
            	}
			}
			// In credits, Escape shows the next screen. After the last one, mode returns to "main"
			// and the index resets to 0 for the next visit.
			if(mode == "credits") {
				creditScreens[currentCreditScreen].SetActive(false);
				currentCreditScreen++;
				if(currentCreditScreen < creditScreens.Length) {
					creditScreens[currentCreditScreen].SetActive(true);
				}
				else {
					mode = "main";
					currentCreditScreen = 0;
				}
			}
		}

		// One move vector per slot; slots without a device get zero, so they never pass the dead
		// zone.
		var moveVector = new Vector2[6];
		for(int i = 0 ; i<6 ; i++) {
			if(Settings.metagame.inputDevices[i] != null) {

				moveVector[i] = new Vector2(Settings.metagame.controlSets[i].move.X, Settings.metagame.controlSets[i].move.Y);
				// Releasing select on any slot toggles the exit prompt in "main" or "exit" mode,
				// pausing time while it is shown.
				if(Settings.metagame.controlSets[i].select.WasReleased && (mode == "main" || mode == "exit")) {
					if(exitPrompt.activeSelf) {
						mode = "main";
						Time.timeScale = 1;
						exitPrompt.SetActive(false);
					}
					else if(Time.timeScale != 0) {
						mode = "exit";
						Time.timeScale = 0;
						exitPrompt.SetActive(true);
					}
				}
				// Plays the select sound in every mode, then clicks the button the current mode's
				// position points at. ClearInputState keeps the same press from being seen again,
				// e.g. by the screen the click opens.
				if(Settings.metagame.controlSets[i].cA.WasPressed) {
					select.Play();
					if(mode == "main") {
						if(mainmenutButtons[cursorIndex] != null) {
							Button b = mainmenutButtons[cursorIndex].GetComponent<Button>();
							if(b != null)
							{
								b.onClick.Invoke();
								Settings.metagame.controlSets[i].cA.ClearInputState();
							}
						}
						return;
					}
					if(mode == "play") {
						if(playXindex == 0) {
							if(loadButtons[cursorIndex] != null) {
								Button b = loadButtons[cursorIndex].GetComponent<Button>();
								if(b != null) {
									b.onClick.Invoke();
									Settings.metagame.controlSets[i].cA.ClearInputState();
								}
							}
						}
						else {
							if(eraseButtons[cursorIndex] != null) {
								Button b = eraseButtons[cursorIndex].GetComponent<Button>();
								if(b != null) {
									b.onClick.Invoke();
									Settings.metagame.controlSets[i].cA.ClearInputState();
								}
							}
						}
						return;
					}
					if(mode == "settings") {
						if(settingsButtons[cursorIndex] != null) {
							Button b = settingsButtons[cursorIndex].GetComponent<Button>();
							if(b != null) {
								b.onClick.Invoke();
								Settings.metagame.controlSets[i].cA.ClearInputState();
							}
						}
						return;
					}
					// The prompts index their buttons by erasePromptPos and resoPromptPos;
					// cursorIndex is left unchanged in these branches.
					if(mode == "eraseprompt") {
						Button b = erasePromptButtons[erasePromptPos].GetComponent<Button>();
						b.onClick.Invoke();
						return;
					}
					if(mode == "resoprompt") {
						Button b = resoPromptButtons[resoPromptPos].GetComponent<Button>();
						b.onClick.Invoke();
						return;
					}
					// Same credits step as the Escape branch.
					if(mode == "credits") {
						creditScreens[currentCreditScreen].SetActive(false);
						currentCreditScreen++;
						if(currentCreditScreen < creditScreens.Length) {
							creditScreens[currentCreditScreen].SetActive(true);
						}
						else {
							mode = "main";
							currentCreditScreen = 0;
						}
					}
					if(mode == "RemotePlayInfo") {
						remotePlayScreen.SetActive(false);
						mode = "main";
					}

				}
			}
			else {
				moveVector[i] = new Vector2(0,0f);
			}
		}
		var horizontal1 = moveVector[0].x;
		var horizontal2 = moveVector[1].x;
		var horizontal3 = moveVector[2].x;
		var horizontal4 = moveVector[3].x;
		var horizontal5 = moveVector[4].x;
		var horizontal6 = moveVector[5].x;
		
		var vertical1 = moveVector[0].y;
		var vertical2 = moveVector[1].y;
		var vertical3 = moveVector[2].y;
		var vertical4 = moveVector[3].y;
		var vertical5 = moveVector[4].y;
		var vertical6 = moveVector[5].y;

		// Any axis past 0.25 on any slot records its value and marks input as still held. Vertical
		// checks run after horizontal ones and later slots after earlier ones, so a diagonal
		// counts as vertical and the last held slot wins. E.g. x = 0.6, y = -0.4 on slot 0 leaves
		// previousAxisPress = -0.4 with yPress true, a move down.
		bool CheckRepressedNeeded = false;
		if(Mathf.Abs(horizontal1) >.25f) {
			previousAxisPress = horizontal1;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(horizontal2) >.25f) {
			previousAxisPress = horizontal2;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(horizontal3) >.25f) {
			previousAxisPress = horizontal3;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(horizontal4) >.25f) {
			previousAxisPress = horizontal4;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(horizontal5) >.25f) {
			previousAxisPress = horizontal5;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(horizontal6) >.25f) {
			previousAxisPress = horizontal6;
			CheckRepressedNeeded = true;
			yPress = false;
		}
		if(Mathf.Abs(vertical1) >.25f) {
			previousAxisPress = vertical1;
			CheckRepressedNeeded = true;
			yPress = true;
		}
		if(Mathf.Abs(vertical2) >.25f) {
			previousAxisPress = vertical2;
			CheckRepressedNeeded = true;
			yPress = true;
		}
		if(Mathf.Abs(vertical3) >.25f) {
			previousAxisPress = vertical3;
			CheckRepressedNeeded = true;
			yPress = true;
		}
		if(Mathf.Abs(vertical4) >.25f) {
			previousAxisPress = vertical4;
			CheckRepressedNeeded = true;
			yPress = true;
		}
		if(Mathf.Abs(vertical5) >.25f) {
			previousAxisPress = vertical5;
			CheckRepressedNeeded = true;
			yPress = true;
		}
		if(Mathf.Abs(vertical6) >.25f) {
			previousAxisPress = vertical6;
			CheckRepressedNeeded = true;
			yPress = true;
		}

		// A move fires on the first frame with no axis past the dead zone while previousAxisPress
		// is still set, so each push-and-release moves one step however long it is held. Up
		// (positive) decrements cursorIndex down to 0 and down increments it up to 4. Horizontal
		// input only re-snaps the same button.
		if(mode == "main") {
			if(previousAxisPress != 0f && !CheckRepressedNeeded) {
				if(previousAxisPress > 0 && yPress && cursorIndex > 0) {
					cursorIndex--;
				}
				if(previousAxisPress < 0 && yPress&& cursorIndex < 4) {
					cursorIndex++;
				}
				SnapCursorToButton(mainmenutButtons[cursorIndex]);
				previousAxisPress = 0;
			}
		}

		// The load column has rows 0–3 and the erase column rows 0–2. Vertical moves in the erase
		// column land only on erase buttons that are active, i.e. not hidden by CheckEraseButtons.
		// Moving right from rows 0–2 needs that row's erase button to be active, and moving left
		// always returns to the load button of the same row.
		if(mode == "play") {
			if(previousAxisPress != 0f && !CheckRepressedNeeded) {
				if(previousAxisPress > 0) {
					if(yPress) {
						if(playXindex == 0) {
							if(cursorIndex > 0) {
								cursorIndex--;
							}
							SnapCursorToButton(loadButtons[cursorIndex]);
						}
						else {
							if(cursorIndex > 0 && eraseButtons[cursorIndex-1].gameObject.activeSelf) {
								cursorIndex--;
							}
							SnapCursorToButton(eraseButtons[cursorIndex]);
						}

					}
					else {
						if(cursorIndex != 3) {
							if(playXindex == 0) {
								if(eraseButtons[cursorIndex].gameObject.activeSelf) {
									playXindex++;
									SnapCursorToButton(eraseButtons[cursorIndex]);
								}
							}
						}
					}
				}
				if(previousAxisPress < 0) {
					if(yPress) {
						if(playXindex == 0) {
							if(cursorIndex < 3) {
								cursorIndex++;
							}
							SnapCursorToButton(loadButtons[cursorIndex]);
						}
						else {
							if(cursorIndex < 2 && eraseButtons[cursorIndex+1].gameObject.activeSelf) {
								cursorIndex++;
							}
							SnapCursorToButton(eraseButtons[cursorIndex]);
						}
					}
					else {
						if(playXindex == 1) {
							playXindex--;
							SnapCursorToButton(loadButtons[cursorIndex]);
						}
					}
				}
				previousAxisPress = 0;
			}
			
		}
		
		
		// cY on slots 1–4 opens the key-switch menu for that slot's ControlSet. Its title is the
		// two localized words around the slot number, e.g. "<title> 2 <player>".
		if(mode == "settings") {
			for(int i = 1 ; i<5 ; i++) {
				if(Settings.metagame.inputDevices[i] != null) {
					if(Settings.metagame.controlSets[i].cY.WasPressed) {
						if(i>0 && i<5) {
							
							mode = "switchkeys";
							settingsScreen.SetActive(false);
							ChangeKeysControl ck = null;
							ck = switchKmenu.GetComponent<ChangeKeysControl>();
							ck.controlSet = Settings.metagame.controlSets[i];
							ck.controlSetIndex = i;
							switchKmenu.gameObject.SetActive(true);
							string title = Settings.languages.GetLocString(Settings.languages.language, "0023");
							string player = Settings.languages.GetLocString(Settings.languages.language, "0025");
							switchKmenu.transform.GetChild(0).GetComponent<TextMeshProUGUI>().text = title + " " + i.ToString() + " " + player;
							
						}
					}
				}
			}
			
			
			// Vertical input moves between rows 0 and 7. Horizontal input changes the value on
			// rows 0–4 (language, resolution, quality, music, sound) by one step in the pushed
			// direction.
			if(previousAxisPress != 0f && !CheckRepressedNeeded) {
				if(previousAxisPress > 0) {
					if(yPress) {
						if(cursorIndex > 0) {
							cursorIndex--;
						}
					}
					else {
						if(cursorIndex == 0) {
							GetComponent<MainMenuButtonFunctions>().ChangeLanguage(1);
						}
						if(cursorIndex == 1) {
							GetComponent<MainMenuButtonFunctions>().FlipResolutions(1);
						}
						if(cursorIndex == 2) {
							qualitySlider.value++;
							UnityEngine.QualitySettings.SetQualityLevel((int)qualitySlider.value,true);
						}
						if(cursorIndex == 3) {
							// Volumes step by 1, and a slider value of exactly -20 is stored and
							// sent to the mixer as -70; e.g. stepping from -19 down to -20 writes
							// -70 to "MusicVolume". Any other value is used as is.
							musicSlider.value++;
							if(musicSlider.value == -20) {
								Settings.metagame.musicVolume = -70;
							}
							else {
								Settings.metagame.musicVolume = musicSlider.value;
							}
							audioMixer.SetFloat("musicVol",Settings.metagame.musicVolume);
							FileBasedPrefs.SetFloat("MusicVolume",Settings.metagame.musicVolume);
						}
						if(cursorIndex == 4) {
							soundSlider.value++;
							if(soundSlider.value == -20) {
								Settings.metagame.soundVolume = -70;
							}
							else {
								Settings.metagame.soundVolume = soundSlider.value;
							}
							audioMixer.SetFloat("soundVol",Settings.metagame.soundVolume);
							FileBasedPrefs.SetFloat("SoundVolume",Settings.metagame.soundVolume);
							Debug.Log("SOUND VOLUME "+FileBasedPrefs.GetFloat("SoundVolume",0));
						}
					}
				}
				if(previousAxisPress < 0) {
					if(yPress) {
						if(cursorIndex < 7) {	
							cursorIndex++;
						}
					}
					else {
						if(cursorIndex == 0) {
							GetComponent<MainMenuButtonFunctions>().ChangeLanguage(-1);
						}
						if(cursorIndex == 1) {
							GetComponent<MainMenuButtonFunctions>().FlipResolutions(-1);
						}
						if(cursorIndex == 2) {
							qualitySlider.value--;
							UnityEngine.QualitySettings.SetQualityLevel((int)qualitySlider.value,true);
						}

						if(cursorIndex == 3) {
							musicSlider.value--;
							if(musicSlider.value == -20) {
								Settings.metagame.musicVolume = -70;
							}
							else {
								Settings.metagame.musicVolume = musicSlider.value;
							}
							audioMixer.SetFloat("musicVol",Settings.metagame.musicVolume);
							FileBasedPrefs.SetFloat("MusicVolume",Settings.metagame.musicVolume);
							Debug.Log("MUSIC VOLUME "+FileBasedPrefs.GetFloat("MusicVolume",0));
						}
						if(cursorIndex == 4) {
							soundSlider.value--;
							if(soundSlider.value == -20) {
								Settings.metagame.soundVolume = -70;
							}
							else {
								Settings.metagame.soundVolume = soundSlider.value;
							}
							audioMixer.SetFloat("soundVol",Settings.metagame.soundVolume);
							FileBasedPrefs.SetFloat("SoundVolume",Settings.metagame.soundVolume);
							Debug.Log("SOUND VOLUME "+FileBasedPrefs.GetFloat("SoundVolume",0));
						}
					}
				}
				// Runs after value changes too, which re-highlights the same row and restarts its
				// blink.
				SnapCursorToButton(settingsButtons[cursorIndex]);
				
				previousAxisPress = 0;
			}
		}
		
		// Each prompt has two buttons, so any direction toggles the position between 0 and 1.
		if(mode == "eraseprompt") {
			if(previousAxisPress != 0f && !CheckRepressedNeeded) {
				if(erasePromptPos == 0) {
					erasePromptPos = 1;
				}
				else {
					erasePromptPos = 0;
				}
				SnapCursorToButton(erasePromptButtons[erasePromptPos]);
				previousAxisPress = 0;
			}
		}
		if(mode == "resoprompt") {
			if(previousAxisPress != 0f && !CheckRepressedNeeded) {
				if(resoPromptPos == 0) {
					resoPromptPos = 1;
				}
				else {
					resoPromptPos = 0;
				}
				SnapCursorToButton(resoPromptButtons[resoPromptPos]);
				previousAxisPress = 0;
			}
		}

		// cursorSpot is only read here: exactly (3,5) selects the flipped cursor sprite, anything
		// else the normal one.
		if(cursorSpot == new Vector2(3,5)) {
			cursorImage.sprite = cursorFlipSprite;
		}
		else {
			cursorImage.sprite = cursorSprite;
		}
    }



	private bool CheckIfDisabled(Vector2 pos, string lastMove) {
		return false;
	}
	/// <summary>
	/// Per-mode button lists indexed by cursorIndex, erasePromptPos and resoPromptPos;
	/// SnapCursorToButton highlights them through a "label" child when there is one.
	/// </summary>
	public RectTransform[] mainmenutButtons = new RectTransform[4];
	public RectTransform[] settingsButtons = new RectTransform[4];
    public RectTransform[] loadButtons = new RectTransform[4];
    public RectTransform[] eraseButtons = new RectTransform[3];
	public RectTransform[] erasePromptButtons = new RectTransform[2];
	public RectTransform[] resoPromptButtons = new RectTransform[2];

	/// <summary>
	/// Each erase button's name picks save slot 0, 1 or 2. If that slot's "Empty_" key is 0, also
	/// the default when missing, the erase button is hidden, the matching load button shows the
	/// localized empty-save text and its child 0 is hidden. Buttons with other names, and slots
	/// flagged non-zero, are left as they are.
	/// </summary>
	public void CheckEraseButtons() {
		foreach(RectTransform rt in eraseButtons) {
			string labelEmptySave = Settings.languages.GetLocString(Settings.languages.language, "0004");
			switch(rt.name) {
				case "ButtonErase1":
				if(FileBasedPrefs.GetInt("Empty_" + 0,0) == 0) {
					rt.gameObject.SetActive(false);
					loadButtons[0].GetChild(1).GetComponent<TextMeshProUGUI>().text = labelEmptySave;
					loadButtons[0].GetChild(0).gameObject.SetActive(false);
				}
				break;
				case "ButtonErase2":
				if(FileBasedPrefs.GetInt("Empty_" + 1,0) == 0) {
					rt.gameObject.SetActive(false);
					loadButtons[1].GetChild(1).GetComponent<TextMeshProUGUI>().text = labelEmptySave;
					loadButtons[1].GetChild(0).gameObject.SetActive(false);
				}
				break;
				case "ButtonErase3":
				if(FileBasedPrefs.GetInt("Empty_" + 2,0) == 0) {
					rt.gameObject.SetActive(false);
					loadButtons[2].GetChild(1).GetComponent<TextMeshProUGUI>().text = labelEmptySave;
					loadButtons[2].GetChild(0).gameObject.SetActive(false);
				}
				break;
			} 
		}
	}


	/// <summary>
	/// Index into erasePromptButtons; Update toggles it between 0 and 1.
	/// </summary>
	public int erasePromptPos = 1;

    public int qualitySlotSelected = 2;
    /// <summary>
    /// Restores the previous selection's font or sprite and its scale first, so only one element is
    /// highlighted at a time. It then looks for a child named "label", else a sibling of that name
    /// through the parent. A found label gets highlightedFont; otherwise the button's own Image
    /// gets eraseSelectedSprite. oldFont and oldFontScaling are taken from the new selection for
    /// the next restore, and a null button changes nothing but blinkCounter.
    /// </summary>
    public void SnapCursorToButton(RectTransform button) {
		blinkCounter = 0;
		if(button != null) {
			cursor.position = button.position;
			if(selectedLabel != null) {
				selectedLabel.font = oldFont;
				selectedLabel.transform.localScale = oldFontScaling;
				selectedLabel = null;
			}
			if(selectedImage != null) {
				selectedImage.sprite = eraseUnselectedSprite;
				selectedImage.transform.localScale = oldFontScaling;
				selectedImage = null;
			}
			Transform t = null;
			t = button.transform.Find("label");
			if(t == null) {
				t = button.transform.parent.Find("label");
			}
			
			if(t != null) {
				selectedLabel = t.GetComponent<TextMeshProUGUI>();
				oldFont = t.GetComponent<TextMeshProUGUI>().font;
				oldFontScaling = t.transform.localScale;
				t.GetComponent<TextMeshProUGUI>().font = highlightedFont;
				t.GetComponent<TextMeshProUGUI>().UpdateFontAsset();
			}
			else {
				selectedImage = button.GetComponent<UnityEngine.UI.Image>();
				oldFontScaling = selectedImage.transform.localScale;
				selectedImage.sprite = eraseSelectedSprite;
			}
		}
    }

}
