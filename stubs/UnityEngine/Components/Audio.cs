// Stand-in for Unity's AudioSource, AudioClip, AudioListener, AudioMixer and VideoPlayer (plain: keep settings and play state, no sound or picture).
using System.Collections.Generic;
using UnityEngine.Audio;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length = 1f;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop;
		public AudioMixerGroup outputAudioMixerGroup;
		bool playing;
		float end, shotEnd = float.NegativeInfinity;

		public bool isPlaying => (playing && (loop || Time.time < end)) || Time.time < shotEnd;
		public void Play() { if (clip is null) return; playing = true; end = Time.time + clip.length; }
		public void PlayOneShot(AudioClip c, float volumeScale = 1f) { if (c != null) shotEnd = Mathf.Max(shotEnd, Time.time + c.length); }
		public void Stop() { playing = false; shotEnd = float.NegativeInfinity; }
		void OnDisable() => Stop();
	}

	public class AudioListener : Behaviour { }
}

namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
		Dictionary<string, float> values = new Dictionary<string, float>();
		List<AudioMixerGroup> groups = new List<AudioMixerGroup>();

		/// <summary>
		/// Any name is accepted here; Unity's SetFloat returns false for a parameter the mixer does
		/// not expose.
		/// </summary>
		public bool SetFloat(string n, float v) { values[n] = v; return true; }
		public bool GetFloat(string n, out float v) => values.TryGetValue(n, out v);
		/// <summary>
		/// A missing group is created here; Unity only returns groups that already exist.
		/// </summary>
		public AudioMixerGroup[] FindMatchingGroups(string path)
		{
			string n = path.Substring(path.LastIndexOf('/') + 1);
			AudioMixerGroup g = groups.Find(x => x.name == n);
			if (g is null) groups.Add(g = new AudioMixerGroup { name = n, audioMixer = this });
			return new[] { g };
		}
	}

	public class AudioMixerGroup : Object
	{
		public AudioMixer audioMixer;
	}
}

namespace UnityEngine.Video
{
	public class VideoPlayer : Behaviour
	{
		public string url;
		/// <summary>
		/// Video never plays here, unlike in Unity.
		/// </summary>
		public bool isPlaying => false;
		public void Play() { }
	}
}
