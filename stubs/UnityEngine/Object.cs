// Stands in for the Unity engine: the base Object (null after Destroy, Instantiate, Find).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		int id = ++nextId;
		internal bool destroyed;
		internal string _name = "";

		public virtual string name { get { return _name; } set { _name = value; } }
		public int GetInstanceID() { return id; }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Dead(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b) { bool an = Dead(a), bn = Dead(b); return an || bn ? an && bn : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Dead(o); }
		public override bool Equals(object o) { return o == null ? Dead(this) : ReferenceEquals(this, o); }
		public override int GetHashCode() { return id; }

		public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object { return (T)Cloner.Clone(original, position, rotation); }

		// Destroyed at the end of the current frame (at once when called between frames).
		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject g = target as GameObject ?? (target as Component)?.gameObject;
			// Marks the root of the hierarchy even when given a child, whereas Unity only accepts
			// root objects and warns about others.
			if (g != null) g.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> r = new List<Object>();
			foreach (GameObject g in Engine.objects.ToArray())
			{
				if (g.destroyed || !g.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) r.Add(g);
				foreach (Component c in g.comps) if (type.IsInstanceOfType(c)) r.Add(c);
			}
			return r.ToArray();
		}
	}


}
