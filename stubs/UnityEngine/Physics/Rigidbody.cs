// Stand-in for Unity's Rigidbody (plain: keeps its state; a non-kinematic body falls by Physics.gravity and moves by its velocity each fixed step).
namespace UnityEngine {
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }
	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }
		/// <summary>
		/// Teleports at once, while Unity applies MovePosition during the next physics step.
		/// </summary>
		public void MovePosition(Vector3 p) => position = p;
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddForce(new Vector3(x, y, z), mode);
		/// <summary>
		/// Velocity changes immediately, while Unity applies added force at the next simulation
		/// step.
		/// </summary>
		public void AddForce(Vector3 f, ForceMode mode = ForceMode.Force) {
			if (isKinematic) return;
			float m = mass > 0f ? mass : 1f;
			velocity += mode == ForceMode.Force ? f * (Time.fixedDeltaTime / m) : mode == ForceMode.Acceleration ? f * Time.fixedDeltaTime : mode == ForceMode.Impulse ? f / m : f;
		}
		/// <summary>
		/// Unlike Unity, angularVelocity is never applied.
		/// </summary>
		internal void Move(float dt) {
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Mathf.Max(0f, 1f - drag * dt);
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) velocity.x = 0f;		// a frozen axis keeps no speed, as in Unity
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) velocity.y = 0f;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) velocity.z = 0f;
			Vector3 d = velocity * dt;
			if (d.x != 0f || d.y != 0f || d.z != 0f) transform.position += d;
		}
	}
}
