// Stands in for the Unity engine: Instantiate's copy of an object tree, as Unity's serializer copies it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	// Copies what Unity serializes: public or [SerializeField] fields (not static, readonly or [NonSerialized]) of
	// plain values, Unity structs, Object references, [Serializable] classes, arrays and lists of those; the engine's own
	// components' private fields too. References to objects inside the copied tree point at the copies.
	internal static class Cloner
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		static readonly Assembly engine = typeof(Object).Assembly;

		internal static Object Clone(Object original, Vector3? pos, Quaternion? rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be cloned in this stub, and a Component original throws
			// InvalidCastException. Unity instead copies the component's whole game object and
			// returns the copied component.
			GameObject src = (GameObject)original;

			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> tree = src.Tree(true);
			List<Component> pairs = new List<Component>();
			foreach (GameObject sg in tree)
			{
				GameObject ng = new GameObject(sg);
				map[sg] = ng;
				foreach (Component sc in sg.comps)
				{
					Component nc = (Component)Activator.CreateInstance(sc.GetType(), true);
					nc.go = ng; ng.comps.Add(nc);
					if (nc is Transform t) ng.tr = t;
					map[sc] = nc; pairs.Add(sc);
				}
			}
			foreach (Component sc in pairs)
			{
				Component nc = (Component)map[sc];
				CopyFields(sc, nc, map, 0);
				if (sc is Behaviour sb) ((Behaviour)nc).enabledFlag = sb.enabledFlag;
				if (nc is MonoBehaviour mb) Engine.behaviours.Add(mb);
			}
			foreach (GameObject sg in tree)
			{
				if (sg == src) continue;
				Transform nt = ((GameObject)map[sg]).tr;
				nt.parentT = (Transform)map[sg.tr.parentT];
				nt.parentT.children.Add(nt);
			}
			GameObject root = (GameObject)map[src];
			root.name = src.name + "(Clone)";
			Transform rt = root.tr;
			if (pos.HasValue) { rt.position = pos.Value; rt.rotation = rot.Value; }
			else { rt.localPosition = src.tr.position; rt.localRotation = src.tr.rotation; rt.localScale = src.tr.lossyScale; }
			Engine.Refresh(root);
			return root;
		}

		static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out FieldInfo[] r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly) continue;
					if (t.Assembly == engine || f.IsPublic || f.IsDefined(typeof(SerializeField), true)) list.Add(f);
				}
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(src.GetType()))
			{
				object v = f.GetValue(src);
				if (Copyable(f.FieldType)) f.SetValue(dst, Copy(v, map, depth));
			}
		}

		static bool Copyable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return t.GetArrayRank() == 1 && Copyable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Copyable(t.GetGenericArguments()[0]);
			if (t.Assembly == engine) return t.IsValueType;
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType;
		}

		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object uo) return map.TryGetValue(uo, out object m) ? m : uo;
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || t.Assembly == engine || depth > 10) return v;
			if (v is Array a)
			{
				Array na = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) na.SetValue(Copy(a.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList nl = (IList)Activator.CreateInstance(t);
				foreach (object e in (IList)v) nl.Add(Copy(e, map, depth + 1));
				return nl;
			}
			if (!t.IsDefined(typeof(SerializableAttribute), false)) return v;
			object n = Activator.CreateInstance(t, true);
			CopyFields(v, n, map, depth + 1);
			return n;
		}
	}
}
