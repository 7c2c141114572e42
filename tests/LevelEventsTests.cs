using System.Linq;
using Steamworks;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelEventsTests {
	// Starts "level_01" (another level is built and loaded as the lobby does), past the loading screen and its tutorials
	static Control Play(int level = 1, System.Action<Settings.Level> setup = null) {
		Game.Start("level_01");
		if (level != 1 || setup != null) {
			Game.Run("wait 1");
			Settings.level = new Settings.Level(level);
			Settings.metagame.lastPlayedLevel = level;
			setup?.Invoke(Settings.level);
			SceneManager.LoadScene("level_01");
			Game.Run("wait 1");
		}
		Settings.metagame.shownTutorials.AddRange(Settings.level.showTutorials);
		Game.Run("Return", "wait 100");
		return Game.Find<Control>();
	}

	static void Near(Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, expected + " <> " + actual);
	}

	static void NoException() {
		Assert.Equal("", string.Join("\n", Host.Log.Where(l => l.Contains("Exception"))));
	}

	[Fact]
	public void TheTurbulenceAlarmSeatsTheCrewThenShakesDownWhoStandsAndEnds() {
		Control control = Play();
		TurbulenceButton button = control.turbulenceButton;
		Passenger ordering = control.passengers[0], walker = control.passengers[1];
		control.CreateOrder(ordering);
		walker.state = "notseated";
		button.timeLeft = 1;
		Game.Run("wait 2");
		Assert.Equal("alarm", button.mode);
		Assert.True(control.seatBeltButtonPushed);
		Assert.True(button.GetComponent<AudioSource>().isPlaying);
		Assert.False(ordering.call_service.Find("Time").gameObject.activeSelf);
		Assert.Equal(Color.red, ordering.call_service.GetChild(0).GetChild(0).GetComponent<Image>().color);
		Assert.True(control.crewSeats.Count == 4 && control.crewSeats.All(s => s.transform.localScale.x > 1f));
		Assert.True(ordering.animator.GetBool("scared"));

		button.timeLeft = 1;
		Game.Run("wait 40");
		Assert.Equal("turbulence", button.mode);
		Assert.True(control.crewSeats.All(s => s.transform.localScale.x == 1f));
		Assert.False(control.players[0].GetComponent<PlayerMove>().enabled);
		Assert.Equal("down", walker.state);
		Assert.True(Settings.level.somebobyDownInTurbulence);

		control.plane.turbulence = 1;
		Game.Run("wait 2");
		Assert.Equal("waiting", button.mode);
		Assert.False(control.seatBeltButtonPushed);
		Assert.True(control.players[0].GetComponent<PlayerMove>().enabled);
		Assert.True(ordering.call_service.Find("Time").gameObject.activeSelf);
		Assert.False(ordering.animator.GetBool("scared"));
		NoException();
	}

	static GameObject Item(string name, Vector3 at) {
		GameObject prefab = Object.FindObjectsOfType<IngredientsDispenser>().First(d => d.name == "Dispenser_" + name).spawnPrefabs[0];
		return Object.Instantiate(prefab, at, Quaternion.identity);
	}

	[Fact]
	public void TiltingEventsTiltThePlaneAndTheSlidingCartsKillAndReplaceWhatTheyHit() {
		Control control = Play(3, l => l.tiltingEvents = new System.Collections.Generic.Dictionary<string, float> { { "right", 3 }, { "left", 8 } });
		Quaternion level = control.plane.transform.rotation;
		GameObject player = control.players[0];
		Passenger passenger = control.passengers[0];
		player.transform.position = new Vector3(2.25f, 0, 0);
		passenger.transform.position = new Vector3(2.25f, 0, 1.2f);
		GameObject coffee = Item("Coffee", new Vector3(-3, 1, 2));
		Game.Run("wait 1");
		coffee.transform.position = new Vector3(11, 0.5f, 0);
		Game.Run("wait 150");
		Assert.True(control.plane.tilting);
		Assert.NotEqual(level, control.plane.transform.rotation);
		Assert.True(player.GetComponent<Throwing>().dead);
		Assert.Equal("resurrecting", passenger.state);
		Assert.True(coffee == null);
		GameObject copy = GameObject.Find("Coffee(Clone)");
		Near(new Vector3(-3, 1, 2), copy.transform.position);
		Game.Run("wait 220");
		Assert.False(control.plane.tilting);
		Transform cart = control.plane.sideWaysTiltingObjects[0];
		Assert.Equal(RigidbodyConstraints.FreezePosition | RigidbodyConstraints.FreezeRotation, cart.GetComponent<Rigidbody>().constraints);

		Game.Run("wait 250");		// the next event tilts the other way and the cart slides back across the cabin
		Assert.True(control.plane.tilting);
		Assert.InRange(control.plane.transform.eulerAngles.x, 1f, 40f);
		Game.Run("wait 150");
		Assert.InRange(cart.position.z, -4f, 4f);
		NoException();
	}

	// a three-passenger paradrop chain (no luggage asked) and the hatch lever pulled by player 0
	static Passenger[] ParadropChain(Control control) {
		Settings.level.paraOrders = new Order[] { new Paradrop3x() };
		control.CreateParaOrder();
		Passenger[] chain = control.passengers.Where(p => p.currentOrder != null && p.currentOrder.orderType == "paradrop").ToArray();
		Assert.Equal(3, chain.Length);
		foreach (Passenger p in chain) {
			p.currentOrder.orderSpriteIndex = p.currentOrder.orderSpriteIndexWithLuggage - 1;
		}
		GameObject player = control.players[0];
		player.transform.position = new Vector3(-3, 0, -2.2f);
		player.transform.eulerAngles = new Vector3(0, 180, 0);
		Game.Run("wait 2", "RightControl");
		Assert.Equal("red", Game.Find<HatchLever>().state);
		return chain;
	}

	static void OverHatch(Component c) {
		c.transform.position = new Vector3(7, 0, 0);
		Game.Run("wait 2");
	}

	[Fact]
	public void TheHatchLeverDropsWhatIsOverTheHatchAndAWholeChainSucceeds() {
		Control control = Play();
		control.ChangeScore(1, false);
		Passenger[] chain = ParadropChain(control);
		GameObject cup = Item("Coffee", new Vector3(7, 0.2f, 0));		// trash left on the hatch
		control.trashInPlane.Add(cup.transform);
		foreach (Passenger p in chain) {
			OverHatch(p);
		}
		OverHatch(control.players[1].transform);
		Assert.True(control.references.paraDropIndicators[0].enabled);
		Assert.DoesNotContain(chain[0], control.passengers);
		Assert.True(control.players[1].GetComponent<Throwing>().dead);
		Game.Run("wait 90");
		Assert.Equal(1 + Settings.level.chainOrderSucceeded * Settings.level.scoreMultiplier, control.score, 3);
		Assert.Equal(control.references.successSpr, control.references.paradropOutcomeImages[0].sprite);
		Assert.All(chain, p => Assert.Null(p.currentOrder));
		Assert.True(cup == null && Settings.level.trashDroppedFromHatch);
		Assert.Empty(control.trashInPlane);
		Game.Run("wait 300");
		Assert.Equal("green", Game.Find<HatchLever>().state);
		Assert.False(control.instances.hatchIndex[0].GetComponent<Collider>().enabled);
		Game.Run("wait 200");
		Assert.All(chain, p => Assert.True(p == null));
		NoException();
	}

	[Fact]
	public void AChainWithAPassengerLeftBehindFailsWhenTheHatchCloses() {
		Control control = Play();
		control.ChangeScore(1, false);
		Passenger[] chain = ParadropChain(control);
		OverHatch(chain[0]);
		OverHatch(chain[1]);
		Game.Run("wait 300");
		Assert.NotNull(chain[2].currentOrder);
		Assert.Equal(1f, control.score, 3);
		Game.Run("wait 60");
		Assert.Equal("green", Game.Find<HatchLever>().state);
		Assert.Equal(control.references.failSpr, control.references.paradropOutcomeImages[0].sprite);
		Assert.Null(chain[2].currentOrder);
		Assert.False(chain[2].orderBubble.activeSelf);
		Assert.Equal(1 + Settings.level.chainOrderFailed * Settings.level.scoreMultiplier, control.score, 3);
		Assert.True(chain[0].customerSatisfaction < 0.5f);
		NoException();
	}

	[Fact]
	public void AWalkerGoesAndComesBackANauseousPassengerVomitsAndTheToiletRefillsAFreedSeat() {
		Control control = Play(1, l => { l.orderTimeMultiplier = 0.05f; l.walkingTriggerTime = new Vector2(1e6f, 1e6f); });
		control.TriggerWalker();
		Passenger walker = Assert.Single(control.walkers);
		Assert.Equal("notseated", walker.state);
		control.CreateRandomNausea();
		Passenger sick = control.passengers.Single(p => p.nausea);
		Assert.IsType<VomitBag>(sick.currentOrder);
		Game.Run("wait 50");		// the bag did not come in time
		Assert.False(sick.nausea);
		Assert.Null(sick.currentOrder);
		Assert.StartsWith("Puke", Assert.Single(control.trashInPlane).name);
		Assert.Contains(control.passengers, p => p != sick && p.nausea);

		Passenger gone = control.passengers.First(p => p.state == "Idle" && p != sick);
		PassengerSeat seat = gone.passengerSeat;
		gone.Fall(new Vector3(7, 0, 0));
		Assert.Contains(seat, control.instances.listOfAvailableSeats);
		Game.Run("wait 900");
		Assert.Equal("Idle", walker.state);
		Near(walker.passengerSeat.transform.position, walker.transform.position);
		Assert.DoesNotContain(walker, control.walkers);
		Passenger newcomer = control.passengers.Single(p => p.passengerSeat == seat);
		Assert.Empty(control.instances.listOfAvailableSeats);
		Game.Run("wait 400");
		Assert.Equal("Idle", newcomer.state);
		Near(seat.transform.position, newcomer.transform.position);
		NoException();
	}

	[Fact]
	public void SpecialPassengersActAndSnakesComeOutOfTheirBoxAndStunAPlayer() {
		Control control = Play(18, l => {
			l.specialPassengers.AddRange(new[] { Passenger.PassengerType.kid, Passenger.PassengerType.Trashman, Passenger.PassengerType.VIP });
			l.snakeFrequency = new Vector2(4, 4);
		});
		Passenger Special(Passenger.PassengerType t) => control.specialPassengers.Single(p => p.passengerType == t);
		Special(Passenger.PassengerType.kid).ResolveSpecialPassengerAction();
		Special(Passenger.PassengerType.Trashman).ResolveSpecialPassengerAction();
		Special(Passenger.PassengerType.VIP).ResolveSpecialPassengerAction();
		Assert.Equal("notseated", Special(Passenger.PassengerType.kid).state);
		Assert.Equal("notseated", Special(Passenger.PassengerType.Trashman).state);
		Assert.True(Settings.level.hoarderMet);
		Assert.NotNull(Special(Passenger.PassengerType.VIP).currentOrder);

		GameObject player = control.players[0];
		player.transform.position = new Vector3(12.5f, 0, -1);
		Assert.Single(control.instances.snakeBoxes);
		Game.Run("wait 200");
		Assert.NotEmpty(Settings.level.snakes);
		Assert.Equal(1, Settings.level.snakeProblems);
		Assert.False(player.GetComponent<PlayerMove>().enabled);
		NoException();
	}

	static void Until(System.Func<bool> done, int frames) {
		for (int i = 0; i < frames && !done(); i++) {
			Game.Run("wait 1");
		}
	}

	[Fact]
	public void AMischievousKidCarriesTrashAwayThenPullsTheHatchLever() {
		Control control = Play(1, l => { l.specialPassengers.Add(Passenger.PassengerType.kid); l.kidBadBehaviourChance = 1.1f; l.kidTargetMachinesChance = 1.1f; });
		Passenger kid = control.specialPassengers.Single();
		HatchLever lever = Game.Find<HatchLever>();
		control.instances.listForStuffForKidToUse.Clear();
		GameObject cup = Item("Coffee", new Vector3(3, 0.2f, 0));
		control.trashInPlane.Add(cup.transform);
		kid.navMeshAgent.speed = 10;
		kid.ResolveSpecialPassengerAction();		// seated: first a plain walk, then mischief on arrival
		Assert.Equal("notseated", kid.state);
		Until(() => kid.heldObj != null, 300);
		Assert.Same(cup, kid.heldObj);
		Assert.Empty(control.trashInPlane);
		Assert.False(cup.GetComponent<Collider>().enabled);
		Assert.True(Settings.level.kidBehavedBadly);

		control.instances.listForStuffForKidToUse.Add(lever.transform);
		Until(() => lever.state == "red", 600);
		Assert.Equal("red", lever.state);
		Assert.Null(kid.heldObj);		// dropped the cup first
		NoException();
	}

	[Fact]
	public void F2PausesOnTheSettingsPanelEscapeOnTheExitPromptAndF1TurnsTutorialPages() {
		Control control = Play();
		References refs = control.references;
		Game.Run("F2");
		Assert.True(refs.settingsPanel.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Game.Run("Escape");		// no exit prompt over the settings
		Assert.False(refs.exitPrompt.activeSelf);
		Settings.metagame.musicVolume = -3;		// as its music slider does
		Game.Run("F2");
		Assert.False(refs.settingsPanel.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(-3f, FileBasedPrefs.GetFloat("MusicVolume_" + Settings.metagame.saveSlot, 0));

		Game.Run("Escape");
		Assert.True(refs.exitPrompt.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Game.Run("Escape");
		Assert.False(refs.exitPrompt.activeSelf);
		Assert.Equal(1f, Time.timeScale);

		Game.Run("F1");		// opens on the last tutorial shown
		Transform pages = control.tutorialPanel.transform;
		Assert.True(pages.GetChild(3).gameObject.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Game.Run("wait 1", "RightArrow");
		Assert.True(pages.GetChild(4).gameObject.activeSelf);
		Assert.False(pages.GetChild(3).gameObject.activeSelf);
		Game.Run("F1");
		Assert.False(control.tutorialPanel.gameObject.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		NoException();
	}

	[Fact]
	public void TheTimerRunsThroughTheMusicChangesToTheEndScreenWhichSavesTheStarsAndLoadsTheGlobe() {
		Control control = Play();
		References refs = control.references;
		Assert.Equal("1 : 58", control.timerText.text);
		control.timeLeft = 3601;
		Game.Run("wait 1");
		Assert.Same(refs.under2mins, control.musicSource2.clip);
		Assert.True(control.musicSource2.isPlaying && !control.musicSource.isPlaying);
		control.timeLeft = 901;
		Game.Run("wait 1");
		Assert.Same(refs.under1mins, control.musicSource.clip);
		Assert.Equal("0 : 15", control.timerText.text);

		control.ChangeScore(Settings.level.starLimits[1] + 0.5f, false);
		Assert.Equal(2, control.starsCollected);
		control.trashInPlane.Add(Item("Coffee", new Vector3(0, 0.2f, 0)).transform);
		control.passengers[0].hasShownEmotion = control.passengers[1].hasShownEmotion = true;
		control.passengers[0].customerSatisfaction = 0.9f;
		control.passengers[1].customerSatisfaction = 0.1f;
		float cameraY = control.transform.position.y;
		control.timeLeft = 130;
		Game.Run("wait 135");
		Assert.True(control.transform.position.y > cameraY);		// the outro lifts the camera
		Assert.True(control.ended);
		LevelEnd end = control.levelEnd;
		Assert.True(end.gameObject.activeSelf && end.levelEndCanvas.activeSelf);
		Assert.False(control.uiCanvas.gameObject.activeSelf);
		Assert.Same(Camera.main, end.endCamera);
		Game.Run("wait 1200");
		Assert.Equal("1", end.happyCustomerCounter.text);
		Assert.Equal("1", end.unhappyCustomerCounter.text);
		Assert.Equal("1", end.trashCounter.text);
		Assert.Equal(2, control.starsCollected);
		Assert.True(end.highscoreStamp.activeSelf);
		Assert.Same(refs.levelEndNewHighScore, control.musicSource.clip);
		Game.Run("wait 200");
		Assert.Equal("globe", SceneManager.GetActiveScene().name);
		Assert.Equal(2, FileBasedPrefs.GetInt("Level2_0", 0));		// level 1's stars in slot 0
		Assert.Equal(2, Settings.metagame.starsCollected[1]);
		NoException();
	}

	[Fact]
	public void StarsCountTheLimitsReachedAndTheScoreStaysBetweenZeroAndJustOverTheTop() {
		Control control = Play();
		float[] limits = Settings.level.starLimits;
		int Stars(float value, bool multiplier = false) {
			control.score = 0;
			control.ChangeScore(value, multiplier);
			return control.starsCollected;
		}
		Assert.Equal(0, Stars(limits[0] - 0.001f));
		Assert.Equal(1, Stars(limits[0]));
		Assert.Equal(1, Stars(limits[1] - 0.001f));
		Assert.Equal(2, Stars(limits[1]));
		Assert.Equal(3, Stars(limits[2]));
		Assert.Equal(limits[2], control.score);
		Assert.Equal(3, Stars(limits[2] + 5));
		Assert.Equal(limits[2] + 0.1f, control.score);
		Assert.Equal(0, Stars(-1));
		Assert.Equal(0f, control.score);
		Assert.Equal(1, Stars(limits[0] / Settings.level.scoreMultiplier, true));		// order scores count times the level's multiplier
		control.score = limits[1];
		control.ChangeScore(-0.01f, false);		// losing a star
		Assert.Equal(1, control.starsCollected);
	}

	[Fact]
	public void EndTrashIsCountedAndDeductedOnlyForLooseTrash() {
		Control control = Play();
		control.ChangeScore(2, false);
		GameObject loose = Item("Coffee", new Vector3(0, 0.2f, 0));
		GameObject ignored = Item("Coffee", new Vector3(1, 0.2f, 0));
		ignored.GetComponent<Health>().ignoreEndTrashCalculation = true;
		GameObject taken = Item("Coffee", new Vector3(2, 0.2f, 0));
		taken.GetComponent<Collider>().enabled = false;		// held or served
		control.trashInPlane.AddRange(new[] { loose.transform, null, ignored.transform, taken.transform });
		for (int i = 0; i < 5; i++) {
			control.EndDropTrash();
		}
		Assert.Empty(control.trashInPlane);
		Assert.Equal("1", control.levelEnd.trashCounter.text);
		Assert.Equal(2 + Settings.level.trashAtTheEndReduction * Settings.level.scoreMultiplier, control.score, 3);
		Assert.Equal(control.levelEnd.trashDropOffPoint.position.y, loose.transform.position.y, 3);
		Assert.NotEqual(control.levelEnd.trashDropOffPoint.position.y, ignored.transform.position.y, 3);
	}

	// plays the level to its end at the given stars and skips the walk-out with A (FastEnd); the scene that follows
	static string FastEndScene(int level, int stars, System.Action before = null) {
		Control control = Play(level);
		before?.Invoke();
		bool best = stars > 0 && stars > Settings.metagame.starsCollected[level];
		control.ChangeScore(stars == 0 ? 0 : Settings.level.starLimits[stars - 1], false);
		control.timeLeft = 1;
		Game.Run("wait 2", "Return");
		Assert.True(control.levelEnd.fastScore);
		Assert.Equal(3f, Time.timeScale);
		Assert.False(control.references.fastLevelEndButton.gameObject.activeSelf);
		Game.Run("wait 170");
		Assert.Equal(best, control.levelEnd.highscoreStamp.activeSelf);
		Game.Run("wait 160");
		NoException();
		return SceneManager.GetActiveScene().name;
	}

	[Fact]
	public void TheEndGoesToTheLevelsCinematicOnlyWithStarsToCinematic2AfterGroupZeroElseToTheGlobe() {
		Assert.Equal("Cinematic1", FastEndScene(6, 1));
		Assert.Equal(1, FileBasedPrefs.GetInt("Level7_0", 0));
		Assert.Equal("globe", FastEndScene(6, 0));
		Assert.Equal("Cinematic2", FastEndScene(1, 1, () => {
			FileBasedPrefs.SetInt("Level13_0", 2);
			FileBasedPrefs.SetInt("Level14_0", 2);
			FileBasedPrefs.SetInt("Level15_0", 1);
		}));
		Assert.Equal("globe", FastEndScene(1, 1, () => {		// a better old score is kept, no high-score stamp
			FileBasedPrefs.SetInt("Level2_0", 3);
			Settings.metagame.starsCollected[1] = 3;
		}));
		Assert.Equal(3, FileBasedPrefs.GetInt("Level2_0", 0));
	}

	static bool Unlocked(string name) {
		SteamUserStats.GetAchievement(name, out bool achieved);
		return achieved;
	}

	[Fact]
	public void AchievementsUnlockThroughSteamAsTheirConditionsAreMetInTheLevel() {
		SteamUserStats.ResetAllStats(true);
		Control control = Play(1, l => l.specialPassengers.AddRange(new[] { Passenger.PassengerType.kid, Passenger.PassengerType.Trashman }));
		control.specialPassengers.Single(p => p.passengerType == Passenger.PassengerType.Trashman).ResolveSpecialPassengerAction();
		control.specialPassengers.Single(p => p.passengerType == Passenger.PassengerType.kid).Fall(new Vector3(7, 0, 0));
		Settings.level.barfShakeServed = true;
		Settings.level.noUnhappyCustomers = Settings.level.noTrashAtTheEnd = true;		// EliteCrew, but only after level 6
		Game.Run("wait 100");		// each of the three sets of checks comes round every 31 ticks
		Assert.True(Unlocked("Hoarder") && Settings.metagame.germanicEfficiency);
		Assert.True(Unlocked("BonVoyage") && Settings.metagame.bonVoyage);
		Assert.True(Unlocked("ExtremeRecycling"));
		Assert.False(Unlocked("EliteCrew"));
		Assert.False(Unlocked("BabySitting"));		// only once the level has ended
		NoException();
	}

	[Fact]
	public void BubblesIconsAndLabelsFollowAndFaceTheCameraCloudsRollEffectsEnd() {
		Control control = Play();
		Passenger p = control.passengers[0];
		control.CreateOrder(p);
		p.transform.position += new Vector3(0, 0, 1);
		Game.Run("wait 1");
		Transform cam = Camera.main.transform;
		Assert.Equal(3f, Vector3.Distance(p.orderBubble.transform.position, p.transform.position), 3);
		Assert.True(Vector3.Distance(p.orderBubble.transform.position, cam.position) < Vector3.Distance(p.transform.position, cam.position));
		Near(p.transform.position + new Vector3(0, 2, -0.65f), p.call_service.position);
		p.ChangeCustomerSatisfaction(Order.OrderSize.small, "delivered");		// the reaction bubble
		Game.Run("wait 1");
		Transform reaction = p.customerReactionBubble.transform;
		Near(p.transform.position + new Vector3(0, 2, -0.65f), reaction.position);
		Near((cam.position - reaction.position).normalized, reaction.forward);
		Transform label = control.players[0].GetComponentInChildren<AlignCharUI>().transform;
		Near(control.players[0].transform.position + new Vector3(0, 3, 0), label.position);
		Near((cam.position - label.position).normalized, label.forward);

		Transform cloud = cam.GetComponentsInChildren<RollingCloud>().First().transform;
		float x = cloud.position.x;
		Game.Run("wait 2");
		Assert.Equal(x + 2 * Settings.level.cloudSpeed, cloud.position.x, 2);

		CameraLookAt looker = new GameObject("MovieCamera").AddComponent<CameraLookAt>();
		GameObject smoke = Object.Instantiate(control.references.smokeBuffPrefab);
		Game.Run("wait 2");
		Near((control.players[0].transform.position - looker.transform.position).normalized, looker.transform.forward);
		Assert.True(smoke != null);
		Game.Run("wait 70");
		Assert.True(smoke == null);		// gone once its particles stopped
		NoException();

		Game.Start("Cinematic1");
		Assert.Equal(new Color(0.6f, 0.6f, 0.7f), RenderSettings.ambientSkyColor);
		Game.Run("wait 250");		// the timeline switches the lighting
		Assert.Equal("Skybox1", RenderSettings.skybox.name);
		Assert.Equal(new Color(0.2f, 0.2f, 0.4f), RenderSettings.ambientSkyColor);
	}
}
