// Stand-in for Unity's Input (plain: keys the host presses; a key is down on the first frame it is seen held, up on the first frame seen released).
using System;
using System.Collections.Generic;
using System.Linq;
namespace UnityEngine {
	public static class Input {
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), cur = new HashSet<KeyCode>(), prev = new HashSet<KeyCode>();
		static int resetFrame = -1;
		internal static void Press(KeyCode k) => held.Add(k);
		internal static void Release(KeyCode k) => held.Remove(k);
		internal static void Next() { (prev, cur) = (cur, prev); cur.Clear(); cur.UnionWith(held); }
		internal static void Clear() { held.Clear(); cur.Clear(); prev.Clear(); resetFrame = -1; }
		static bool On => Time.frameCount != resetFrame;
		public static bool GetKey(KeyCode key) => On && cur.Contains(key);
		public static bool GetKeyDown(KeyCode key) => On && cur.Contains(key) && !prev.Contains(key);
		public static bool GetKeyUp(KeyCode key) => On && !cur.Contains(key) && prev.Contains(key);
		public static bool GetKey(string name) => GetKey(Key(name));
		public static bool GetKeyDown(string name) => GetKeyDown(Key(name));
		public static bool GetKeyUp(string name) => GetKeyUp(Key(name));
		public static bool anyKey => On && cur.Count > 0;
		public static bool anyKeyDown => On && cur.Any(k => !prev.Contains(k));
		/// <summary>
		/// Always zero in this stub, whereas Unity reports the pointer's current position in screen
		/// pixels.
		/// </summary>
		public static Vector3 mousePosition => Vector3.zero;
		public static void ResetInputAxes() => resetFrame = Time.frameCount;
		static KeyCode Key(string name) {
			string s = name.Trim().ToLowerInvariant();
			switch (s) {
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "enter": return KeyCode.KeypadEnter;
			}
			if (s.Length == 1 && char.IsDigit(s[0])) return KeyCode.Alpha0 + (s[0] - '0');
			if (s.Length == 3 && s[0] == '[' && char.IsDigit(s[1]) && s[2] == ']') return KeyCode.Keypad0 + (s[1] - '0');
			s = s.Replace(" ", "").Replace("ctrl", "control").Replace("cmd", "command");
			if (!char.IsDigit(s[0]) && Enum.TryParse(s, true, out KeyCode k)) return k;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim, DoubleQuote, Hash, Dollar, Percent, Ampersand, Quote, LeftParen, RightParen, Asterisk, Plus, Comma, Minus, Period, Slash,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		Colon, Semicolon, Less, Equals, Greater, Question, At,
		LeftBracket = 91, Backslash, RightBracket, Caret, Underscore, BackQuote,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		LeftCurlyBracket, Pipe, RightCurlyBracket, Tilde, Delete,
		Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
		KeypadPeriod, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
		UpArrow, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
		Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, RightCommand, LeftCommand,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
		JoystickButton0, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
		JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
	}
}
