// Stands in for the Unity engine: GameObject (components, activation, tags, messages, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object
	{
		internal List<Component> comps = new List<Component>();
		internal Transform tr;
		internal bool activeFlag = true, live, keep;
		string _tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			_name = name;
			tr = new Transform();
			Attach(tr);
			Engine.objects.Add(this);
			Engine.Refresh(this);
		}

		internal GameObject(GameObject like) { _name = like.name; activeFlag = like.activeFlag; _tag = like._tag; Engine.objects.Add(this); }

		void Attach(Component c) { c.go = this; comps.Add(c); }

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Accepts any string here, while Unity reports an error for a tag that is not defined in
		/// the Tag Manager.
		/// </summary>
		public string tag { get { return _tag; } set { _tag = value; } }
		public bool activeSelf { get { return activeFlag; } }
		public bool activeInHierarchy { get { return !destroyed && activeFlag && (tr.parent == null || tr.parent.gameObject.activeInHierarchy); } }
		public void SetActive(bool value)
		{
			if (destroyed || activeFlag == value) return;
			activeFlag = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>
		/// Ignores RequireComponent and DisallowMultipleComponent. Unity adds the required
		/// components and refuses a second copy of a disallowed one.
		/// </summary>
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (!(tr is RectTransform)) SwapTransform(new RectTransform());
				return tr;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			Attach(c);
			Engine.Added(c);
			return c;
		}

		void SwapTransform(Transform n)
		{
			Transform o = tr;
			n.localPosition = o.localPosition; n.localRotation = o.localRotation; n.localScale = o.localScale;
			n.parentT = o.parentT; n.children = o.children;
			if (o.parentT != null) o.parentT.children[o.parentT.children.IndexOf(o)] = n;
			foreach (Transform c in n.children) c.parentT = n;
			comps[comps.IndexOf(o)] = n; n.go = this; tr = n; o.destroyed = true;
		}

		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { foreach (Component c in comps) if (c is T t) return t; return default(T); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray(); }
		public T GetComponentInParent<T>() { for (Transform t = tr; t != null; t = t.parent) if (t.gameObject.activeInHierarchy) { T c = t.gameObject.GetComponent<T>(); if (c != null) return c; } return default(T); }

		// This object and its descendants, depth first (inactive ones only when asked).
		internal List<GameObject> Tree(bool includeInactive)
		{
			List<GameObject> r = new List<GameObject>();
			if (includeInactive || activeInHierarchy) { r.Add(this); foreach (Transform c in tr.children.ToArray()) r.AddRange(c.gameObject.Tree(includeInactive)); }
			return r;
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, value, options, false); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.Send(this, methodName, null, options, false); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { Engine.Send(this, methodName, parameter, options, true); }

		/// <summary>
		/// Compares the plain name only. Unity also accepts a path such as "Parent/Child" and a
		/// leading "/" for a root object.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name); }
	}
}
