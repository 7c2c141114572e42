// Stand-in for Unity's Renderer, Material, textures, Sprite and ParticleSystem (plain: keep values, draw nothing).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		Material[] mats = new Material[0];

		public Material sharedMaterial
		{
			get => mats.Length > 0 ? mats[0] : null;
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
		public Material material
		{
			get { if (mats.Length == 0) mats = new Material[1]; return Own(0); }
			set => sharedMaterial = value;
		}
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Own(i); return (Material[])mats.Clone(); }
			set => mats = (Material[])value.Clone();
		}

		Material Own(int i)
		{
			Material m = mats[i];
			if (m is null) return mats[i] = new Material { owner = this };
			if (!ReferenceEquals(m.owner, this)) mats[i] = new Material(m) { name = m.name + " (Instance)", owner = this };
			return mats[i];
		}
	}

	public class MeshRenderer : Renderer { }

	public class Material : Object
	{
		internal Renderer owner;
		Dictionary<string, object> props = new Dictionary<string, object>();

		public Material() { }
		public Material(Material source) { name = source.name; props = new Dictionary<string, object>(source.props); }

		T Get<T>(string n, T d) => props.TryGetValue(n, out object o) ? (T)o : d;
		public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
		public Texture mainTexture { get => Get<Texture>("_MainTex", null); set => props["_MainTex"] = value; }
		public void SetFloat(string n, float v) => props[n] = v;
		public float GetFloat(string n) => Get(n, 0f);
		public void SetColor(string n, Color c) => props[n] = c;
		public Color GetColor(string n) => Get(n, Color.white);
		public void SetTextureOffset(string n, Vector2 o) => props[n + "_ST"] = o;
		public Vector2 GetTextureOffset(string n) => Get(n + "_ST", Vector2.zero);
	}

	public class Texture : Object { }

	public class RenderTexture : Texture
	{
		/// <summary>
		/// Size and depth are ignored here; Unity's RenderTexture keeps them.
		/// </summary>
		public RenderTexture(int width, int height, int depth) { }
	}

	public class Sprite : Object { }

	public class ParticleSystem : Behaviour
	{
		bool playing;
		float end;
		public bool isPlaying => playing && Time.time < end;
		/// <summary>
		/// Each play lasts one second here; Unity uses the system's duration and particle
		/// lifetimes.
		/// </summary>
		public void Play() { playing = true; end = Time.time + 1f; }
		public void Stop() => playing = false;
		void OnEnable() => Play();
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
