// Stand-in for the InControl input library (working replacement: actions read keys through UnityEngine.Input and pads the host attaches).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace InControl
{
	public enum Key
	{
		None, LeftShift, LeftAlt, LeftCommand, LeftControl, RightShift, RightAlt, RightCommand, RightControl, Escape,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, Key0, Key1, Key2, Key3, Key4, Key5, Key6, Key7, Key8, Key9,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Backquote, Minus, Equals, Backspace, Tab, LeftBracket, RightBracket, Backslash, Semicolon, Quote, Return, Comma,
		Period, Slash, Space, Insert, Delete, Home, End, PageUp, PageDown, LeftArrow, UpArrow, RightArrow, DownArrow,
		Pad0, Pad1, Pad2, Pad3, Pad4, Pad5, Pad6, Pad7, Pad8, Pad9, PadDivide, PadMultiply, PadMinus, PadPlus, PadEnter,
		PadPeriod, Numlock, CapsLock, ScrollLock, Pause
	}

	public enum InputControlType
	{
		None, LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight, LeftStickButton, RightStickUp, RightStickDown,
		RightStickLeft, RightStickRight, RightStickButton, DPadUp, DPadDown, DPadLeft, DPadRight, LeftTrigger, RightTrigger,
		LeftBumper, RightBumper, Action1, Action2, Action3, Action4, Back, Start, Select, Menu
	}

	public abstract class BindingSource : IEquatable<BindingSource>
	{
		public abstract string Name { get; }
		internal abstract string Token { get; }
		internal abstract float Read(PlayerActionSet set, bool previous);
		internal static string Words(string s) => Regex.Replace(s, "(?<=[a-z])(?=[A-Z0-9])", " ");
		internal static BindingSource Parse(string t) => t.StartsWith("K:")
			? new KeyBindingSource(t.Substring(2).Split('+').Select(Enum.Parse<Key>).ToArray())
			: new DeviceBindingSource(Enum.Parse<InputControlType>(t.Substring(2)));
		public bool Equals(BindingSource o) => o is not null && Token == o.Token;
		public override bool Equals(object o) => Equals(o as BindingSource);
		public override int GetHashCode() => Token.GetHashCode();
		public static bool operator ==(BindingSource a, BindingSource b) => a is null ? b is null : a.Equals(b);
		public static bool operator !=(BindingSource a, BindingSource b) => !(a == b);
	}

	sealed class KeyBindingSource : BindingSource
	{
		static readonly Dictionary<Key, KeyCode> codes = new Dictionary<Key, KeyCode>();
		static readonly Key[] modifiers = { Key.LeftShift, Key.LeftAlt, Key.LeftCommand, Key.LeftControl, Key.RightShift, Key.RightAlt, Key.RightCommand, Key.RightControl };
		readonly Key[] keys;

		static KeyBindingSource()
		{
			foreach (Key k in Enum.GetValues<Key>()) {
				string n = k.ToString();
				n = n.Length == 4 && n.StartsWith("Key") ? "Alpha" + n[3] : n.StartsWith("Pad") ? "Keypad" + n.Substring(3) : n;
				if (k != Key.None && Enum.TryParse(n, true, out KeyCode c)) codes[k] = c;
			}
		}

		public KeyBindingSource(params Key[] keys) { this.keys = keys; }
		static bool Down(Key k, bool previous) => codes.TryGetValue(k, out KeyCode c) && (previous ? Input.GetKeyUp(c) || Input.GetKey(c) && !Input.GetKeyDown(c) : Input.GetKey(c));
		internal override float Read(PlayerActionSet set, bool previous) => keys.Length > 0 && keys.All(k => Down(k, previous)) ? 1f : 0f;
		internal override string Token => "K:" + string.Join("+", keys);
		public override string Name => string.Join(" + ", keys.Select(KeyName));

		static string KeyName(Key k)
		{
			int i = "Backquote Minus Equals LeftBracket RightBracket Backslash Semicolon Quote Comma Period Slash".Split(' ').ToList().IndexOf(k.ToString());
			if (i >= 0) return "`-=[]\\;',./"[i].ToString();
			string n = k.ToString();
			return n.Length == 4 && n.StartsWith("Key") ? n.Substring(3) : n.StartsWith("Pad") ? "Num " + Words(n.Substring(3)) : Words(n);
		}

		internal static BindingSource Detect(bool modifiersFirstClass)
		{
			foreach (KeyValuePair<Key, KeyCode> kv in codes) {
				if (!Input.GetKeyDown(kv.Value) || !modifiersFirstClass && modifiers.Contains(kv.Key)) continue;
				return new KeyBindingSource((modifiersFirstClass ? new Key[0] : modifiers.Where(m => Down(m, false)).ToArray()).Append(kv.Key).ToArray());
			}
			return null;
		}
	}

	sealed class DeviceBindingSource : BindingSource
	{
		readonly InputControlType control;
		public DeviceBindingSource(InputControlType control) { this.control = control; }
		internal override string Token => "D:" + control;
		public override string Name => control switch {
			InputControlType.Action1 => "A", InputControlType.Action2 => "B", InputControlType.Action3 => "X", InputControlType.Action4 => "Y",
			_ => Words(control.ToString())
		};
		/// <summary>
		/// With no device set, this stub reads the highest value over every attached device, while
		/// InControl reads the active device.
		/// </summary>
		internal override float Read(PlayerActionSet set, bool previous) =>
			set.Device != null ? set.Device.Read(control, previous) : InputManager.devices.Select(d => d.Read(control, previous)).DefaultIfEmpty().Max();

		internal static BindingSource Detect(InputDevice device)
		{
			foreach (InputDevice d in device != null ? new List<InputDevice> { device } : InputManager.devices)
				foreach (KeyValuePair<InputControlType, InputControl> kv in d.controls)
					if (kv.Value.WasPressed) return new DeviceBindingSource(kv.Key);
			return null;
		}
	}

	public class BindingListenOptions
	{
		public bool IncludeKeys = true, IncludeControllers = true, IncludeModifiersAsFirstClassKeys;
		public Action<PlayerAction, BindingSource> OnBindingAdded;
	}

	public class InputControl
	{
		// The host sets values between frames; the frame after the set sees the new value and `before` as the previous one.
		float value, before;
		int setFrame = int.MinValue;

		internal void Set(float v)
		{
			if (setFrame != Time.frameCount) { before = value; setFrame = Time.frameCount; }
			value = v;
		}

		internal float Read(bool previous) => previous && setFrame == Time.frameCount - 1 ? before : value;
		public float Value => Read(false);
		public bool IsPressed => Read(false) > 0f;
		public bool WasPressed => IsPressed && !(Read(true) > 0f);
		public bool WasReleased => !IsPressed && Read(true) > 0f;
	}

	public class InputDevice
	{
		public string Name;
		internal readonly Dictionary<InputControlType, InputControl> controls = new Dictionary<InputControlType, InputControl>();
		public InputDevice() : this("None") { }
		public InputDevice(string name) { Name = name; }
		/// <summary>
		/// Every control except None counts as present here, while InControl answers by the
		/// controls the device actually defines.
		/// </summary>
		public bool HasControl(InputControlType type) => type != InputControlType.None;

		public InputControl GetControl(InputControlType type)
		{
			// A missing control is created and stored here, where InControl returns its null
			// control instead.
			if (!controls.TryGetValue(type, out InputControl c)) controls[type] = c = new InputControl();
			return c;
		}

		internal float Read(InputControlType type, bool previous) => controls.TryGetValue(type, out InputControl c) ? c.Read(previous) : 0f;
		public void SetControl(InputControlType type, float value) => GetControl(type).Set(value);
		public void SetControl(InputControlType type, bool pressed) => SetControl(type, pressed ? 1f : 0f);
	}

	public static class InputManager
	{
		internal static readonly List<InputDevice> devices = new List<InputDevice>();
		static readonly List<PlayerActionSet> listening = new List<PlayerActionSet>();
		internal static InControlManager driver;
		public static IReadOnlyList<InputDevice> Devices => devices;
		public static event Action<InputDevice> OnDeviceAttached, OnDeviceDetached;

		public static void AttachDevice(InputDevice device)
		{
			if (devices.Contains(device)) return;
			devices.Add(device);
			OnDeviceAttached?.Invoke(device);
		}

		public static void DetachDevice(InputDevice device)
		{
			if (devices.Remove(device)) OnDeviceDetached?.Invoke(device);
		}

		internal static void Listen(PlayerActionSet set)
		{
			if (driver == null) {
				listening.Clear();
				GameObject go = new GameObject("InControl");
				UnityEngine.Object.DontDestroyOnLoad(go);
				driver = go.AddComponent<InControlManager>();
			}
			if (!listening.Contains(set)) listening.Add(set);
		}

		internal static void Update()
		{
			for (int i = listening.Count - 1; i >= 0; i--) {
				if (listening[i].listener == null) listening.RemoveAt(i);
				else listening[i].Detect();
			}
		}
	}

	// The input system's manager object (on the game's InControl prefab, or made when listening starts): kept across scenes.
	public sealed class InControlManager : MonoBehaviour
	{
		void Awake() { DontDestroyOnLoad(gameObject); }
		/// <summary>
		/// Only binding detection for listening sets runs here; InControl's manager also updates
		/// devices and action state each frame.
		/// </summary>
		void Update()
		{
			if (InputManager.driver == null) InputManager.driver = this;
			if (InputManager.driver == this) InputManager.Update();
		}
	}

	public abstract class PlayerActionSet
	{
		public InputDevice Device { get; set; }
		public BindingListenOptions ListenOptions { get; set; } = new BindingListenOptions();
		internal readonly List<PlayerAction> actions = new List<PlayerAction>();
		internal PlayerAction listener;
		internal int listenFrame;
		BindingSource found;

		protected PlayerAction CreatePlayerAction(string name)
		{
			PlayerAction a = new PlayerAction(name, this);
			actions.Add(a);
			return a;
		}

		protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negative, PlayerAction positive) => new PlayerOneAxisAction(negative, positive);
		protected PlayerTwoAxisAction CreateTwoAxisPlayerAction(PlayerAction negX, PlayerAction posX, PlayerAction negY, PlayerAction posY) => new PlayerTwoAxisAction(negX, posX, negY, posY);

		// One line per action: its name, then a tab before each binding ("K:LeftShift+A" or "D:Action1").
		public string Save() => string.Join("\n", actions.Select(a => a.Name + string.Concat(a.bindings.Select(b => "\t" + b.Token))));

		/// <summary>
		/// Save and Load use a tab-separated text form here, while InControl stores bindings as a
		/// Base64 string, so data saved by one does not load in the other.
		/// </summary>
		public void Load(string data)
		{
			if (data == null) return;
			try {
				List<(PlayerAction, List<BindingSource>)> read = new List<(PlayerAction, List<BindingSource>)>();
				foreach (string line in data.Split('\n')) {
					string[] f = line.Split('\t');
					PlayerAction a = actions.Find(x => x.Name == f[0]) ?? throw new FormatException("no action " + f[0]);
					read.Add((a, f.Skip(1).Select(BindingSource.Parse).ToList()));
				}
				foreach ((PlayerAction a, List<BindingSource> b) in read) { a.bindings.Clear(); a.bindings.AddRange(b); }
			}
			catch (Exception) {
				foreach (PlayerAction a in actions) { a.bindings.Clear(); a.bindings.AddRange(a.defaults); }
			}
		}

		internal void Detect()
		{
			if (Time.frameCount <= listenFrame) return;
			BindingListenOptions o = ListenOptions ?? new BindingListenOptions();
			found ??= o.IncludeKeys ? KeyBindingSource.Detect(o.IncludeModifiersAsFirstClassKeys) : null;
			found ??= o.IncludeControllers ? DeviceBindingSource.Detect(Device) : null;
			if (found == null || found.Read(this, false) > 0f) return;
			BindingSource b = found;
			found = null;
			// A binding already used in the set is dropped with no callback and listening goes on,
			// whereas InControl reports a rejected binding through OnBindingRejected.
			if (actions.Any(a => a.bindings.Contains(b))) return;
			PlayerAction action = listener;
			listener = null;
			action.bindings.Add(b);
			o.OnBindingAdded?.Invoke(action, b);
		}

		internal void StartListening(PlayerAction a)
		{
			listener = a;
			found = null;
			listenFrame = Time.frameCount;
			InputManager.Listen(this);
		}
	}

	public class PlayerAction
	{
		public string Name { get; }
		public PlayerActionSet Owner { get; }
		internal readonly List<BindingSource> bindings = new List<BindingSource>(), defaults = new List<BindingSource>();
		int clearedFrame = int.MinValue;

		internal PlayerAction(string name, PlayerActionSet owner) { Name = name; Owner = owner; }
		public IReadOnlyList<BindingSource> Bindings => bindings;
		public void AddDefaultBinding(params Key[] keys) => AddDefault(new KeyBindingSource(keys));
		public void AddDefaultBinding(InputControlType control) => AddDefault(new DeviceBindingSource(control));

		void AddDefault(BindingSource b)
		{
			if (!defaults.Contains(b)) defaults.Add(b);
			if (!bindings.Contains(b)) bindings.Add(b);
		}

		public void ClearBindings() => bindings.Clear();
		public void ListenForBinding() => Owner.StartListening(this);
		public void StopListeningForBinding() { if (Owner.listener == this) Owner.listener = null; }
		public void ClearInputState() => clearedFrame = Time.frameCount;

		// Current and previous frame values, from the bindings; after ClearInputState nothing this frame and no edge the next.
		float Read(bool previous)
		{
			int f = Time.frameCount;
			if (f == clearedFrame) return 0f;
			if (previous && f == clearedFrame + 1) previous = false;
			float v = 0f;
			foreach (BindingSource b in bindings) v = Math.Max(v, b.Read(Owner, previous));
			return v;
		}

		public float Value => Read(false);
		public bool IsPressed => Read(false) > 0f;
		public bool WasPressed => IsPressed && !(Read(true) > 0f);
		public bool WasReleased => !IsPressed && Read(true) > 0f;
	}

	public class PlayerOneAxisAction
	{
		readonly PlayerAction negative, positive;
		internal PlayerOneAxisAction(PlayerAction negative, PlayerAction positive) { this.negative = negative; this.positive = positive; }
		public float Value => positive.Value - negative.Value;
	}

	public class PlayerTwoAxisAction
	{
		readonly PlayerAction negX, posX, negY, posY;
		internal PlayerTwoAxisAction(PlayerAction negX, PlayerAction posX, PlayerAction negY, PlayerAction posY) { this.negX = negX; this.posX = posX; this.negY = negY; this.posY = posY; }
		public float X => Mathf.Clamp(posX.Value - negX.Value, -1f, 1f);
		public float Y => Mathf.Clamp(posY.Value - negY.Value, -1f, 1f);
		public Vector2 Value => new Vector2(X, Y);
	}
}

namespace MultiplayerWithBindingsExample
{
	public class PlayerActions : InControl.PlayerActionSet { }
}
