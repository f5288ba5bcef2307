// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, print).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go?.tr; } }
		public override string name { get { return go != null ? go.name : _name; } set { if (go != null) go.name = value; else _name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }

		// The old shortcut properties.
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true, awoken, enabledCalled, started;
		public bool enabled
		{
			get { return enabledFlag; }
			set { if (enabledFlag == value) return; enabledFlag = value; Engine.EnabledChanged(this); }
		}
		public bool isActiveAndEnabled { get { return enabledFlag && go != null && go.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }

		/// <summary>
		/// Goes to this stub's Debug.Log, which drops it, while Unity writes the message to the
		/// console.
		/// </summary>
		public static void print(object message) { Debug.Log(message); }
	}
}
