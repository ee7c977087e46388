// Stands in for Unity's Transform: the hierarchy (parent, children, Find by path) and local/world
// position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { lr = parentT == null ? value : Inv(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// Scales are multiplied component by component and rotations are ignored, unlike Unity,
		/// which takes a rotated parent into account. A child turned 90° about z under a parent
		/// scaled (2,1,1) has a lossy y scale of 2 in Unity, but 1 here.
		/// </summary>
		public Vector3 lossyScale { get { return parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lr * Vector3.Scale(ls, p) + lp;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Inv(lr) * ((parentT == null ? p : parentT.InverseTransformPoint(p)) - lp);
			return Div(v, ls);
		}
		static Quaternion Inv(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }
		static Vector3 Div(Vector3 v, Vector3 s)
		{
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

		public Transform parent { get { return parentT; } set { SetParent(value, true); } }
		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

		// Keeps the world position, rotation and scale unless told not to; entering or leaving the scene or
		// an inactive parent runs the callbacks Unity would.
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p != null && p.IsChildOf(this)) { Debug.LogError("Cannot parent " + name + " under its own child"); return; }
			if (ReferenceEquals(p, parentT)) return;
			GameObject g = gameObject;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool wasIn = g.inScene;
			List<GameObject> before = wasIn ? g.ActiveTree() : null;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				ls = p == null ? ws : Div(ws, p.lossyScale);
			}
			bool nowIn = p == null ? wasIn : p.gameObject.inScene;
			if (nowIn && !wasIn) Host.Enter(g);
			else if (!nowIn && wasIn) Host.Leave(g);
			else if (nowIn) Host.ActiveChanged(before, g.ActiveTree());
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string seg in name.Split('/'))
			{
				if (seg.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.name == seg) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}
		public Transform FindChild(string name) { return Find(name); }
	}
}
