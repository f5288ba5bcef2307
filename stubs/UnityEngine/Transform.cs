// Stands in for the Unity engine: Transform and RectTransform (hierarchy, local and world placement).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only World exists here; Unity also has Space.Self.
	/// </summary>
	public enum Space { World }

	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		[System.NonSerialized] internal Transform parentT;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();

		// Keeps the world position, rotation and scale.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				Transform p = value;
				if ((object)p == parentT || p != null && p.IsChildOf(this)) return;
				Vector3 wp = position; Quaternion wr = rotation; Vector3 ws = lossyScale;
				if (parentT != null) parentT.children.Remove(this);
				parentT = p;
				if (p != null) p.children.Add(this);
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
				Engine.Refresh(go);
			}
		}
		static float Div(float a, float b) { return b == 0 ? a : a / b; }

		public Transform root { get { Transform t = this; while (t.parentT != null) t = t.parentT; return t; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		public bool IsChildOf(Transform p) { for (Transform t = this; t != null; t = t.parentT) if (t == p) return true; return false; }

		// Finds a child by name.
		public Transform Find(string name) { return children.Find(c => c.name == name); }
		/// <summary>
		/// Matches a direct child's name as a whole, so a name containing slashes is not followed
		/// as a path, whereas Unity's Find walks such a path down the hierarchy.
		/// </summary>
		public Transform FindChild(string name) { return Find(name); }

		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentT == null ? v : parentT.TransformPoint(v);
		}
		public Vector3 TransformPoint(float x, float y, float z) { return TransformPoint(new Vector3(x, y, z)); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentT == null ? p : parentT.InverseTransformPoint(p);
			v = Quaternion.Inverse(localRotation) * (v - localPosition);
			return new Vector3(Div(v.x, localScale.x), Div(v.y, localScale.y), Div(v.z, localScale.z));
		}
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		// In world space, the only space the scripts move in.
		public void Translate(Vector3 v, Space relativeTo) { position += v; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
		// Around a centred pivot.
		public Rect rect { get { return new Rect(-0.5f * sizeDelta.x, -0.5f * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
