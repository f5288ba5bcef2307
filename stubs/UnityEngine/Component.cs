// Stands in for the Unity engine: Component, Behaviour and MonoBehaviour (coroutines, Invoke, print).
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
		public bool CompareTag(string t) { return go.CompareTag(t); }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public Component GetComponent(string type) { return go.GetComponent(type); }
		public T[] GetComponents<T>() { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>(bool includeInactive = false) { return go.GetComponentInChildren<T>(includeInactive); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) { return go.GetComponentsInChildren(type, includeInactive); }
		public T GetComponentInParent<T>() { return go.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.BroadcastMessage(methodName, parameter, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }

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
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine, null); }
		public Coroutine StartCoroutine(string methodName, object value = null)
		{
			object r = Engine.Call(this, methodName, value, out bool found);
			if (!found) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return r is IEnumerator e ? Coroutines.Start(this, e, methodName) : null;
		}
		public void StopCoroutine(IEnumerator routine) { Coroutines.Stop(this, c => c.routine == routine); }
		public void StopCoroutine(Coroutine routine) { Coroutines.Stop(this, c => c == routine); }
		public void StopCoroutine(string methodName) { Coroutines.Stop(this, c => c.method == methodName); }
		public void StopAllCoroutines() { Coroutines.Stop(this, c => true); }

		public void Invoke(string methodName, float time) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, at = Time.time + time, repeat = repeatRate }); }
		public void CancelInvoke() { Engine.invokes.RemoveAll(i => i.owner == this); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName); }
		public bool IsInvoking() { return Engine.invokes.Exists(i => i.owner == this); }
		public bool IsInvoking(string methodName) { return Engine.invokes.Exists(i => i.owner == this && i.method == methodName); }

		public static void print(object message) { Debug.Log(message); }
	}
}
