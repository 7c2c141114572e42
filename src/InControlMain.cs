/*
 * Keeps the device and control-set slots in Settings.metagame in step with InControl devices.
 * Awake gives slots 0 and 5 new devices and control sets whose binding listening ignores
 * controllers, and copies the 12 button sprites. Each frame, an unregistered device that releases
 * any of Action1 to Action4 is placed in the lowest empty slot from 1 to 4. A detached device
 * frees its slot, and OnDestroy unsubscribes the detach handler.
 */
using UnityEngine;
using InControl;

public class InControlMain : MonoBehaviour {

	MultiplayerWithBindingsExample.PlayerActions joystickListener;
	public Sprite[] buttonSprites = new Sprite[12];
	
	void Awake() {
		InputManager.OnDeviceDetached += OnDeviceDetached;
		Settings.metagame.inputDevices[0] = new InputDevice();
		Settings.metagame.controlSets[0] = new ControlSet(0, null);
		Settings.metagame.controlSets[0].ListenOptions = new BindingListenOptions();
        // When listening for a new binding on these sets, controllers are ignored and modifier
        // keys are treated as ordinary keys.
        Settings.metagame.controlSets[0].ListenOptions.IncludeControllers = false;
        Settings.metagame.controlSets[0].ListenOptions.IncludeModifiersAsFirstClassKeys = true;
		Settings.metagame.inputDevices[5] = new InputDevice();
		Settings.metagame.controlSets[5] = new ControlSet(5, null);
		Settings.metagame.controlSets[5].ListenOptions = new BindingListenOptions();
        Settings.metagame.controlSets[5].ListenOptions.IncludeControllers = false;
        Settings.metagame.controlSets[5].ListenOptions.IncludeModifiersAsFirstClassKeys = true;
		for(int i=0;i<12;i++) {
			Settings.metagame.buttonSprites[i] = buttonSprites[i];
		}

	}

	void OnDestroy() {
		InputManager.OnDeviceDetached -= OnDeviceDetached;
	}

	/// <Summary>
	/// This seems to get only one possible device per input selection and thats what we want
	/// </Summary>
	void Update() {
		foreach(InputDevice inputDevice in InputManager.Devices) {

			// Devices named None are never registered.
			if(inputDevice.Name != "None") {
				if(CheckIfInputDeviceIsRegistered(inputDevice) == false) {
					bool button = false;
					
					if(inputDevice.HasControl(InputControlType.Action1) && inputDevice.GetControl(InputControlType.Action1).WasReleased) {
						button = true;
					}
					if(inputDevice.HasControl(InputControlType.Action2) && inputDevice.GetControl(InputControlType.Action2).WasReleased) {
						button = true;
					}
					if(inputDevice.HasControl(InputControlType.Action3) && inputDevice.GetControl(InputControlType.Action3).WasReleased) {
						button = true;
					}
					if(inputDevice.HasControl(InputControlType.Action4) && inputDevice.GetControl(InputControlType.Action4).WasReleased) {
						button = true;
					}

					if(button == true && CheckIfInputDeviceIsRegistered(inputDevice) == false) {

						Debug.Log("Adding input device ");
						AddInputDevice(inputDevice);
					}
					

					
				}
			}
			
		}
	}


	bool CheckIfInputDeviceIsRegistered(InputDevice inputDevice) {

		// Only slots 1 to 4 are searched, so the devices created for slots 0 and 5 in Awake never
		// count as registered.
		for(int i=1; i<5; i++) {
			if(Settings.metagame.inputDevices[i] == inputDevice) {
				return true;
			} 
		}
		return false;
	}

	void AddInputDevice(InputDevice inputDevice) {
		for(int i=1; i<5; i++) {
			if(Settings.metagame.inputDevices[i] == null) {
				
				Settings.metagame.inputDevices[i] = inputDevice;
				Settings.metagame.controlSets[i] = new ControlSet(1, inputDevice);
				Debug.Log("input nro "+i+" "+Settings.metagame.inputDevices[i]);
				// Setting i to 10 ends the loop, so a device fills one slot at most; if slots 1 to
				// 4 are all taken, it is not added.
				i = 10;
			}
		}
	}

	void OnDeviceDetached(InputDevice inputDevice)
	{
		for(int i=1; i<5; i++) {
			if(Settings.metagame.inputDevices[i] == inputDevice) {
				Debug.Log("removed input nro "+i);
				Settings.metagame.inputDevices[i] = null;
				Settings.metagame.controlSets[i] = null;
				// Stops after the first matching slot is cleared.
				i = 10;
			}
		}

	}
}
