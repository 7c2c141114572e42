// Stand-in for Unity's Physics, RaycastHit and Collision (plain: raycasts against boxes/spheres; Step moves bodies, pushes them out of solids and sends trigger/collision enter/exit).
using System.Collections.Generic;
using System.Runtime.CompilerServices;
namespace UnityEngine {
	public struct RaycastHit {
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}
	public class Collision {
		public Collider collider;
		public Rigidbody rigidbody;
		public Vector3 relativeVelocity;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}
	public static class Physics {
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		sealed class PairEq : IEqualityComparer<(Collider a, Collider b)> {
			public bool Equals((Collider a, Collider b) p, (Collider a, Collider b) q) => (ReferenceEquals(p.a, q.a) && ReferenceEquals(p.b, q.b)) || (ReferenceEquals(p.a, q.b) && ReferenceEquals(p.b, q.a));
			public int GetHashCode((Collider a, Collider b) p) => RuntimeHelpers.GetHashCode(p.a) ^ RuntimeHelpers.GetHashCode(p.b);
		}
		static Dictionary<(Collider a, Collider b), bool> pairs = new Dictionary<(Collider, Collider), bool>(new PairEq()); // value: trigger pair
		static List<(Collider a, Collider b)> order = new List<(Collider, Collider)>();

		static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;
		static List<Collider> LiveColliders() { var l = new List<Collider>(); foreach (var c in Object.FindObjectsOfType<Collider>()) if (Live(c)) l.Add(c); return l; }

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = -5) => Raycast(origin, direction, out _, maxDistance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity, int layerMask = -5) {
			hitInfo = default;
			Vector3 d = direction.normalized;
			if (d == Vector3.zero) return false;
			float best = maxDistance; bool hit = false;
			foreach (var c in LiveColliders()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				float t; Vector3 n;
				// Anything but the sphere case is tested as the collider's axis-aligned bounds,
				// whereas Unity tests the real shape, such as a rotated box, a capsule or a mesh.
				if (c.Sphere(out var sc, out var r)) {
					Vector3 oc = origin - sc; float b = Vector3.Dot(oc, d), cc = oc.sqrMagnitude - r * r, disc = b * b - cc;
					if (cc <= 0f || disc < 0f) continue;
					t = -b - Mathf.Sqrt(disc);
					if (t < 0f) continue;
					n = (origin + d * t - sc).normalized;
				} else if (!RayBox(origin, d, c.bounds, out t, out n)) continue;
				if (t < best) { best = t; hit = true; hitInfo = new RaycastHit { point = origin + d * t, normal = n, distance = t, collider = c }; }
			}
			return hit;
		}
		static bool RayBox(Vector3 o, Vector3 d, Bounds b, out float t, out Vector3 n) {
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity; int axis = -1; t = 0f; n = default;
			Vector3 mn = b.min, mx = b.max;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? mn.x : i == 1 ? mn.y : mn.z, hi = i == 0 ? mx.x : i == 1 ? mx.y : mx.z;
				if (Mathf.Abs(di) < 1e-12f) { if (oi < lo || oi > hi) return false; continue; }
				float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
				if (t1 > t2) (t1, t2) = (t2, t1);
				if (t1 > tmin) { tmin = t1; axis = i; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0f) return false; // origin inside: no hit, as in Unity
			t = tmin;
			float s = (axis == 0 ? d.x : axis == 1 ? d.y : d.z) > 0f ? -1f : 1f;
			n = axis == 0 ? new Vector3(s, 0, 0) : axis == 1 ? new Vector3(0, s, 0) : new Vector3(0, 0, s);
			return true;
		}

		static bool Overlap(Collider a, Bounds ba, Collider b, Bounds bb) {
			if (!ba.Intersects(bb)) return false;
			bool sa = a.Sphere(out var ca, out var ra), sb = b.Sphere(out var cb, out var rb);
			if (sa && sb) return (ca - cb).sqrMagnitude <= (ra + rb) * (ra + rb);
			if (sa) return (bb.ClosestPoint(ca) - ca).sqrMagnitude <= ra * ra;
			if (sb) return (ba.ClosestPoint(cb) - cb).sqrMagnitude <= rb * rb;
			return true;
		}
		static bool Dynamic(Rigidbody rb) => rb != null && !rb.isKinematic;

		internal static void Step() {
			float dt = Time.fixedDeltaTime;
			var moved = new HashSet<Rigidbody>();
			foreach (var rb in Object.FindObjectsOfType<Rigidbody>())
				if (!rb.isKinematic && rb.gameObject.activeInHierarchy && rb.GetComponent<Joint>() == null) { rb.Move(dt); moved.Add(rb); }
			var cols = LiveColliders();
			// Only colliders without a Rigidbody block movement, so dynamic and kinematic bodies
			// pass through each other here, unlike Unity.
			var solids = cols.FindAll(c => !c.isTrigger && c.attachedRigidbody == null);
			var resting = new HashSet<Rigidbody>();
			foreach (var c in cols)
				if (!c.isTrigger && c.attachedRigidbody is Rigidbody body && moved.Contains(body))
					foreach (var s in solids) PushOut(body, c, s, resting);
			foreach (var rb in resting) {
				Vector3 slide = new Vector3(rb.velocity.x, 0f, rb.velocity.z);
				// Response is an axis-aligned push-out with no bounce, so Unity's material
				// friction and bounciness have no effect here.
				rb.velocity = Vector3.MoveTowards(slide, Vector3.zero, (slide.magnitude + 1f) * slideBrake * dt) + Vector3.up * rb.velocity.y;
			}
			int n = cols.Count;
			var bounds = new Bounds[n]; var bodies = new Rigidbody[n];
			for (int i = 0; i < n; i++) { bounds[i] = cols[i].bounds; bodies[i] = cols[i].attachedRigidbody; }
			var now = new Dictionary<(Collider a, Collider b), bool>(new PairEq());
			var nowOrder = new List<(Collider a, Collider b)>();
			for (int i = 0; i < n; i++) for (int j = i + 1; j < n; j++) {
				Collider a = cols[i], b = cols[j];
				if (a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j])) continue;
				bool trig = a.isTrigger || b.isTrigger;
				// Trigger pairs fire even when neither side has a Rigidbody, whereas Unity sends
				// trigger messages only when one of them has a Rigidbody.
				if (!trig && !Dynamic(bodies[i]) && !Dynamic(bodies[j])) continue;
				if (!Overlap(a, bounds[i], b, bounds[j])) continue;
				var p = (a, b);
				if (pairs.TryGetValue(p, out bool was)) trig = was;
				now[p] = trig; nowOrder.Add(p);
			}
			foreach (var p in order)
				if (!now.ContainsKey(p) && Live(p.a) && Live(p.b)) Send(p.a, p.b, pairs[p], false);
			foreach (var p in nowOrder)
				if (!pairs.ContainsKey(p) && Live(p.a) && Live(p.b)) Send(p.a, p.b, now[p], true);
			pairs = now; order = nowOrder;
		}

		// Plain collision response: a moving body is pushed out of a solid along the shortest axis and loses its speed into it;
		// pushed up, it rests on the solid and its sliding speed (+1) is braked by slideBrake a second, down to a stop.
		const float slideBrake = 6f;
		static void PushOut(Rigidbody body, Collider c, Collider solid, HashSet<Rigidbody> resting) {
			Bounds a = c.bounds, b = solid.bounds;
			Vector3 plus = b.max - a.min, minus = a.max - b.min, d = Vector3.Min(plus, minus);		// the way out along +axis, -axis
			if (d.x <= 1e-4f || d.y <= 1e-4f || d.z <= 1e-4f) return;
			Vector3 n = d.x <= d.y && d.x <= d.z ? new Vector3(plus.x < minus.x ? 1 : -1, 0, 0) : d.y <= d.z ? new Vector3(0, plus.y < minus.y ? 1 : -1, 0) : new Vector3(0, 0, plus.z < minus.z ? 1 : -1);
			body.transform.position += n * Mathf.Min(d.x, Mathf.Min(d.y, d.z));
			float into = Vector3.Dot(body.velocity, n);
			if (into < 0f) body.velocity -= n * into;
			if (n.y > 0f) resting.Add(body);
		}

		static void Send(Collider a, Collider b, bool trigger, bool enter) {
			if (trigger) { To(a, enter ? "OnTriggerEnter" : "OnTriggerExit", b); if (a != null && b != null) To(b, enter ? "OnTriggerEnter" : "OnTriggerExit", a); return; }
			Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
			// Velocities are read after push-out has removed speed into solids, so
			// relativeVelocity can lack the impact speed Unity reports.
			Vector3 va = ra != null ? ra.velocity : Vector3.zero, vb = rb != null ? rb.velocity : Vector3.zero;
			string m = enter ? "OnCollisionEnter" : "OnCollisionExit";
			To(a, m, new Collision { collider = b, rigidbody = rb, relativeVelocity = vb - va });
			if (a != null && b != null) To(b, m, new Collision { collider = a, rigidbody = ra, relativeVelocity = va - vb });
		}
		static void To(Collider c, string msg, object arg) {
			if (c == null) return;
			GameObject g = c.gameObject;
			g.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.gameObject != g) rb.gameObject.SendMessage(msg, arg, SendMessageOptions.DontRequireReceiver);
		}
	}
}
