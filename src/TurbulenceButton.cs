/*
 * Runs the seat-belt alarm cycle: after a random wait it raises the seat-belt flag, loops the
 * alarm sound, pulses the crew seats and marks passengers with pending orders, then after a random
 * alarm time it stops the sound and starts the plane's turbulence. The mode string goes waiting,
 * alarm, turbulence; counting stops in turbulence mode and once the level has ended, and EndAlarm
 * already sets the next wait.
 */
using UnityEngine;
using UnityEngine.UI;

public class TurbulenceButton : MonoBehaviour {

	public string mode = "waiting";
	public float timeLeft;

	private Control control;
	private AudioSource audioSource;

	void Start () {
		control = Camera.main.GetComponent<Control>();
		audioSource = GetComponent<AudioSource>();
		timeLeft = Random.Range(Settings.level.turbulenceInterval.x, Settings.level.turbulenceInterval.y);
	}

	void FixedUpdate () {
		if (mode == "turbulence" || control.ended == true) {
			return;
		}

		// Time is counted in physics steps, not seconds: at 50 steps per second, a range value of
		// 500 means 10 seconds.
		timeLeft -= 1;

		if (mode == "waiting") {
			if (timeLeft <= 0) {
				StartAlarm();
			}
		} else if (mode == "alarm") {
			if (timeLeft <= Settings.level.turbulenceAlarmIntenseAlarmLimit) {
				audioSource.pitch = 1.5f;
			}
			if (timeLeft <= 0) {
				EndAlarm();
			}
		}
	}

	void StartAlarm () {
		mode = "alarm";
		timeLeft = Random.Range(Settings.level.turbulenceAlarmTime.x, Settings.level.turbulenceAlarmTime.y);
		control.seatBeltButtonPushed = true;

		audioSource.volume = Settings.level.turbulenceAlarmVolume;
		audioSource.pitch = 1f;
		audioSource.loop = true;
		audioSource.Play();

		foreach (CrewSeat seat in control.crewSeats) {
			seat.Pulse();
		}

		foreach (Passenger p in control.passengers) {
			if (p.currentOrder != null) {
				p.call_service.Find("Time").gameObject.SetActive(false);
				p.call_service.transform.GetChild(0).GetChild(0).GetComponent<Image>().color = Color.red;
			}
		}
	}

	void EndAlarm () {
		mode = "turbulence";
		timeLeft = Random.Range(Settings.level.turbulenceInterval.x, Settings.level.turbulenceInterval.y);
		audioSource.Stop();
		audioSource.pitch = 1f;

		foreach (CrewSeat seat in control.crewSeats) {
			seat.Pulse(false);
		}

		control.plane.StartTurbulence();
	}
}
