// Stand-in for Unity's Transform, RectTransform and Space (plain: local TRS with a parent chain; world values computed from it).
using System.Collections;
using System.Collections.Generic;
namespace UnityEngine {
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable {
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 position { get => parentT is null ? lp : parentT.TransformPoint(lp); set => lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		public Quaternion rotation { get => parentT is null ? lr : parentT.rotation * lr; set => lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		public Vector3 lossyScale => parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls);
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right { get => rotation * Vector3.right; set => rotation = Quaternion.FromToRotation(Vector3.right, value); }
		public Vector3 up { get => rotation * Vector3.up; set => rotation = Quaternion.FromToRotation(Vector3.up, value); }

		public Transform parent { get => parentT; set => SetParent(value, true); }
		public Transform root { get { Transform t = this; while (!(t.parentT is null)) t = t.parentT; return t; } }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
		public Transform Find(string n) {
			Transform t = this;
			foreach (string part in n.Split('/')) if ((t = t.children.Find(c => c.go._name == part)) is null) return null;
			return t;
		}
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays) {
			if (ReferenceEquals(p, parentT)) return;
			bool was = go.activeInHierarchy;
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			parentT?.children.Remove(this);
			parentT = p;
			p?.children.Add(this);
			if (worldPositionStays) { position = wp; rotation = wr; ls = p is null ? ws : Div(ws, p.lossyScale); }
			Engine.ActiveChanged(go, was);
		}
		/// <summary>
		/// A root transform always reports index 0 and ignores SetSiblingIndex in this stub, while
		/// Unity orders roots within their scene.
		/// </summary>
		public int GetSiblingIndex() => parentT is null ? 0 : parentT.children.IndexOf(this);
		public void SetSiblingIndex(int index) { if (parentT is null) return; var l = parentT.children; l.Remove(this); l.Insert(Mathf.Clamp(index, 0, l.Count), this); }
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public void Translate(Vector3 translation, Space relativeTo = Space.Self) => position += relativeTo == Space.World ? translation : TransformDirection(translation);
		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self) => Turn(Quaternion.Euler(eulers), relativeTo);
		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self) => Turn(Quaternion.AngleAxis(angle, axis), relativeTo);
		void Turn(Quaternion q, Space s) { if (s == Space.Self) lr = lr * q; else rotation = q * rotation; }
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Transform target, Vector3 worldUp) => LookAt(target.position, worldUp);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp) { Vector3 d = worldPosition - position; if (d.sqrMagnitude > 1e-10f) rotation = Quaternion.LookRotation(d, worldUp); }

		public Vector3 TransformPoint(Vector3 p) { p = lp + lr * Vector3.Scale(ls, p); return parentT is null ? p : parentT.TransformPoint(p); }
		public Vector3 TransformVector(Vector3 v) { v = lr * Vector3.Scale(ls, v); return parentT is null ? v : parentT.TransformVector(v); }
		public Vector3 TransformDirection(Vector3 d) => rotation * d;
		public Vector3 InverseTransformPoint(Vector3 p) { if (!(parentT is null)) p = parentT.InverseTransformPoint(p); return Div(Quaternion.Inverse(lr) * (p - lp), ls); }
		public Vector3 InverseTransformDirection(Vector3 d) => Quaternion.Inverse(rotation) * d;
		static Vector3 Div(Vector3 a, Vector3 b) => new Vector3(b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);

		internal static RectTransform ToRect(GameObject g) {
			Transform o = g.tr;
			var r = new RectTransform { go = g, lp = o.lp, lr = o.lr, ls = o.ls, parentT = o.parentT, children = o.children };
			foreach (Transform c in r.children) c.parentT = r;
			if (!(o.parentT is null)) o.parentT.children[o.parentT.children.IndexOf(o)] = r;
			g.tr = r; g.comps[0] = r; o.destroyed = true; Engine.Register(r);
			return r;
		}
	}

	public sealed class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2(100f, 100f), anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Here anchoredPosition and the offsets are read straight from the local position, and
		/// rect takes its size from sizeDelta alone, whereas Unity also folds in the parent rect
		/// and anchors, so results match Unity only when anchors are not stretched and sit on the
		/// parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
		public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
		public Vector2 offsetMin { get => anchoredPosition - Mul(sizeDelta, pivot); set { Vector2 d = value - offsetMin; sizeDelta -= d; anchoredPosition += Mul(d, Vector2.one - pivot); } }
		public Vector2 offsetMax { get => anchoredPosition + Mul(sizeDelta, Vector2.one - pivot); set { Vector2 d = value - offsetMax; sizeDelta += d; anchoredPosition += Mul(d, pivot); } }
		public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
		static Vector2 Mul(Vector2 a, Vector2 b) => new Vector2(a.x * b.x, a.y * b.y);
	}
}
