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
		Assert.Equal(new Vector3(-3, 1, 2), copy.transform.position);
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
}
