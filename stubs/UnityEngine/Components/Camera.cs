// Stand-in for Unity's Camera, Light and RenderSettings (plain: keep settings, project points on a 1920x1080 screen, draw nothing).
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public enum MonoOrStereoscopicEye { Left, Right, Mono }
		/// <summary>
		/// Projection always uses this fixed size, unlike Unity, which uses the camera's actual
		/// pixel size.
		/// </summary>
		const float W = 1920f, H = 1080f;
		public float fieldOfView = 60f, farClipPlane = 1000f;
		public Color backgroundColor;
		public int cullingMask = -1;
		public bool forceIntoRenderTexture;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				foreach (Object o in FindObjectsOfType(typeof(Camera)))
					if (o is Camera c && c.enabled && c.gameObject.activeInHierarchy && c.tag == "MainCamera") return c;
				return null;
			}
		}

		float HalfHeight(float z) => System.MathF.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = HalfHeight(l.z), w = h * W / H;
			return new Vector3((l.x / w + 1f) * 0.5f * W, (l.y / h + 1f) * 0.5f * H, l.z);
		}

		public void CalculateFrustumCorners(Rect r, float z, MonoOrStereoscopicEye eye, Vector3[] corners)
		{
			float h = HalfHeight(z), w = h * W / H;
			float x0 = (2f * r.x - 1f) * w, x1 = (2f * (r.x + r.width) - 1f) * w, y0 = (2f * r.y - 1f) * h, y1 = (2f * (r.y + r.height) - 1f) * h;
			corners[0] = new Vector3(x0, y0, z);
			corners[1] = new Vector3(x0, y1, z);
			corners[2] = new Vector3(x1, y1, z);
			corners[3] = new Vector3(x1, y0, z);
		}
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientSkyColor;
	}
}
