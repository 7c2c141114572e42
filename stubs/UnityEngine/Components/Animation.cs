// Stand-in for Unity's Animator and legacy Animation (plain: keep parameters and the state last played, animate nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		List<string> names = new List<string>(), layers = new List<string> { "Base Layer" };
		List<float> values = new List<float>(), weights = new List<float> { 1f };
		string state = "";
		float stateStart, stateOffset;

		float Get(string n) { int i = names.IndexOf(n); return i < 0 ? 0f : values[i]; }
		void Set(string n, float v) { int i = names.IndexOf(n); if (i < 0) { names.Add(n); values.Add(v); } else values[i] = v; }
		public void SetBool(string n, bool v) => Set(n, v ? 1f : 0f);
		public bool GetBool(string n) => Get(n) != 0f;
		public void SetFloat(string n, float v) => Set(n, v);
		public float GetFloat(string n) => Get(n);
		public void SetInteger(string n, int v) => Set(n, v);
		public int GetInteger(string n) => (int)Get(n);
		public void SetTrigger(string n) => Set(n, 1f);
		public void ResetTrigger(string n) => Set(n, 0f);

		/// <summary>
		/// Unknown layer names are added here with weight 0 and get a new index; Unity returns -1.
		/// </summary>
		public int GetLayerIndex(string n)
		{
			if (!layers.Contains(n)) { layers.Add(n); weights.Add(0f); }
			return layers.IndexOf(n);
		}
		public void SetLayerWeight(int i, float w) { if (i >= 0 && i < weights.Count) weights[i] = w; }
		public float GetLayerWeight(int i) => i >= 0 && i < weights.Count ? weights[i] : 0f;

		public void Play(string n, int layer = -1, float normalizedTime = float.NegativeInfinity)
		{
			state = n;
			stateStart = Time.time;
			stateOffset = float.IsInfinity(normalizedTime) ? 0f : normalizedTime;
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) => new AnimatorStateInfo(state, stateOffset + (Time.time - stateStart) * speed);
	}

	public struct AnimatorStateInfo
	{
		readonly string state;
		public float normalizedTime;
		internal AnimatorStateInfo(string s, float t) { state = s; normalizedTime = t; }
		public bool IsName(string n) => n == state || (n ?? "").EndsWith("." + state);
	}

	public class Animation : Behaviour
	{
		string playing;
		float end;
		public bool isPlaying => playing != null && Time.time < end;
		public bool IsPlaying(string n) => isPlaying && playing == n;
		public bool Play() => Play("");
		/// <summary>
		/// Each play lasts one second and returns true for any name; Unity uses the clip length and
		/// returns false when there is no clip.
		/// </summary>
		public bool Play(string n) { playing = n; end = Time.time + 1f; return true; }
		public void Stop() => playing = null;
	}
}
