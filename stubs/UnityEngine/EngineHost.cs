// Stands in for the Unity engine: the host's part (frame loop, scenes, resources, queued input) and the object bookkeeping.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// What Unity's player does: runs frames, loads the registered scene builders, answers Resources.Load and feeds input.
	// Objects made between frames (by a test or a scene builder) get Awake/OnEnable at the start of the next Step (or when
	// the builder ends), so their fields can be set first as a scene sets them; objects made during a frame wake at once.
	public static class EngineHost
	{
		/// <summary>
		/// Every stepped frame lasts this fixed time, while Unity measures deltaTime from the real
		/// clock.
		/// </summary>
		const float FrameTime = 0.02f;
		public static readonly List<string> Errors = new List<string>();  // errors and exceptions from scripts

		public static void Reset()
		{
			Engine.Reset();
			Errors.Clear();
		}

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Frame(FrameTime); }

		public static void StepSeconds(float seconds)
		{
			float end = Time.realtimeSinceStartup + seconds - FrameTime * 0.001f;
			do Engine.Frame(FrameTime); while (Time.realtimeSinceStartup < end);
		}

		public static void RegisterScene(string name, Action build)
		{
			int i = Engine.scenes.FindIndex(s => s.Key == name);
			if (i >= 0) Engine.scenes[i] = new KeyValuePair<string, Action>(name, build);
			else Engine.scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }
		public static void QueueTouch(Vector2 position, TouchPhase phase) { Input.queued.Enqueue(new Touch { position = position, phase = phase }); }
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void PressButton(string label) { GUI.pressed.Add(label); }
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static bool running, building;
		static List<Behaviour> toWake = new List<Behaviour>();
		static List<Object> toDestroy = new List<Object>();
		static string levelToLoad;
		static float fixedAcc;

		static bool Deferring { get { return building || !running; } }

		internal static void Reset()
		{
			// Ends every object as quitting does: OnDisable and OnDestroy, then all compare equal to null.
			running = true; building = false;
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null) DestroyNow(g);
			foreach (GameObject g in objects.ToArray()) DestroyNow(g);
			objects.Clear(); behaviours.Clear(); scenes.Clear(); toWake.Clear(); toDestroy.Clear();
			Coroutines.all.Clear();
			levelToLoad = null; fixedAcc = 0; running = building = false;
			Time.Reset(); Input.Reset(); GUI.pressed.Clear(); Resources.assets.Clear(); PlayerPrefs.DeleteAll();
			Physics.Reset(); Application.Reset(); Caching.CleanCache(); Random.InitState(0);
		}

		// ---- activation ----
		internal static void Added(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			if (c.go.live && c is Behaviour b) Wake(b);
		}

		internal static void Refresh(GameObject g)
		{
			bool now = g.activeInHierarchy;
			if (now != g.live)
			{
				g.live = now;
				foreach (Component c in g.comps.ToArray())
					if (c is Behaviour b && !b.destroyed) { if (now) Wake(b); else Sleep(b); }
			}
			foreach (Transform t in g.tr.children.ToArray()) Refresh(t.gameObject);
		}

		static void Wake(Behaviour b)
		{
			if (!b.awoken)
			{
				// Unity runs Awake inside AddComponent or the GameObject constructor at once. This
				// stub defers it while no frame is running or a scene is being built.
				if (Deferring) { if (!toWake.Contains(b)) toWake.Add(b); return; }
				b.awoken = true;
				if (b is MonoBehaviour m) Message(m, "Awake");
				if (b.destroyed || !b.go.live) return;
			}
			if (b.enabledFlag && !b.enabledCalled)
			{
				b.enabledCalled = true;
				if (b is MonoBehaviour m) Message(m, "OnEnable");
			}
		}

		static void Sleep(Behaviour b)
		{
			if (b.enabledCalled) { b.enabledCalled = false; if (b is MonoBehaviour m) Message(m, "OnDisable"); }
			if (b is MonoBehaviour mb) Coroutines.StopAll(mb);
		}

		internal static void EnabledChanged(Behaviour b)
		{
			if (b.go == null || !b.go.live) return;
			if (b.enabledFlag) Wake(b);
			else if (b.enabledCalled) { b.enabledCalled = false; if (b is MonoBehaviour m) Message(m, "OnDisable"); }
		}

		static void WakePending()
		{
			bool was = running; running = true;
			while (toWake.Count > 0)
			{
				Behaviour b = toWake[0]; toWake.RemoveAt(0);
				if (!b.destroyed && b.go.live) Wake(b);
			}
			running = was;
		}

		// ---- destruction ----
		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			if (running && !building) { if (!toDestroy.Contains(obj)) toDestroy.Add(obj); }
			else DestroyNow(obj);
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			if (obj is GameObject g)
			{
				List<GameObject> tree = g.Tree(true);
				foreach (GameObject x in tree) if (x.live) { x.live = false; foreach (Component c in x.comps.ToArray()) if (c is Behaviour b) Sleep(b); }
				foreach (GameObject x in tree) foreach (Component c in x.comps.ToArray()) if (c is MonoBehaviour m && m.awoken) Message(m, "OnDestroy");
				foreach (GameObject x in tree)
				{
					x.destroyed = true; objects.Remove(x);
					foreach (Component c in x.comps) { c.destroyed = true; if (c is MonoBehaviour m) Forget(m); }
				}
				if (g.tr.parentT != null) g.tr.parentT.children.Remove(g.tr);
			}
			else if (obj is Component c)
			{
				if (c is Behaviour b && c.go.live) Sleep(b);
				if (c is MonoBehaviour m && m.awoken) Message(m, "OnDestroy");
				c.destroyed = true; c.go.comps.Remove(c);
				if (c is MonoBehaviour m2) Forget(m2);
			}
		}

		static void Forget(MonoBehaviour m) { behaviours.Remove(m); Coroutines.StopAll(m); }

		// ---- messages by reflection (any access level, on the type and its bases) ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out MethodInfo[] r)) return r;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && !mi.IsGenericMethodDefinition && mi.GetParameters().Length <= 1 && !list.Exists(x => x.GetBaseDefinition() == mi.GetBaseDefinition())) list.Add(mi);
			return methodCache[(type, name)] = list.ToArray();
		}

		internal static bool Has(MonoBehaviour m, string name) { return Methods(m.GetType(), name).Length > 0; }

		// Calls the method named name (which the object has) with value, or with no argument.
		static object Call(MonoBehaviour m, string name, object value)
		{
			MethodInfo[] ms = Methods(m.GetType(), name);
			MethodInfo zero = ms.FirstOrDefault(mi => mi.GetParameters().Length == 0);
			MethodInfo one = ms.FirstOrDefault(mi => mi.GetParameters().Length == 1 && (value == null || mi.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
			MethodInfo pick = value == null ? zero ?? one : one ?? zero;
			if (pick == null) { Debug.LogError("Failed to call function " + name + " of class " + m.GetType().Name); return null; }
			object[] args = null;
			if (pick == one) { Type pt = one.GetParameters()[0].ParameterType; args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) }; }
			try { return pick.Invoke(m, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
		}

		static object Message(MonoBehaviour m, string name)
		{
			return Has(m, name) ? Call(m, name, null) : null;
		}

		internal static bool Send(GameObject g, string name, object value, SendMessageOptions options, bool broadcast)
		{
			bool any = false;
			foreach (GameObject x in broadcast ? g.Tree(false) : (g.activeInHierarchy ? new List<GameObject> { g } : new List<GameObject>()))
				foreach (Component c in x.comps.ToArray())
					if (c is MonoBehaviour m && !m.destroyed && Has(m, name)) { Call(m, name, value); any = true; }
			if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return any;
		}

		// Physics messages go to every script on the object, enabled or not, as in Unity.
		internal static void Notify(GameObject g, string name, object value)
		{
			if (g == null || g.destroyed) return;
			foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour m && !m.destroyed && Has(m, name)) Call(m, name, value);
		}

		// ---- the frame ----
		static void CallAll(string name)
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (m.started && m.enabledFlag && !m.destroyed && m.go.live && Has(m, name)) Call(m, name, null);
		}

		static void Starts()
		{
			foreach (MonoBehaviour m in behaviours.ToArray())
				if (!m.started && m.awoken && m.enabledFlag && !m.destroyed && m.go.live)
				{
					m.started = true;
					if (Message(m, "Start") is IEnumerator e && !m.destroyed && m.go.live) m.StartCoroutine(e);
				}
		}

		internal static void Frame(float dt)
		{
			running = true;
			try
			{
				WakePending();
				Time.BeginFrame(dt);
				Input.BeginFrame();
				Starts();
				fixedAcc += dt * Time.timeScale;
				int steps = 0;
				// At most 20 fixed steps run in one frame here, while Unity limits the catch-up
				// through Time.maximumDeltaTime.
				while (fixedAcc >= Time.fixedDeltaTime * 0.999f && steps++ < 20)
				{
					fixedAcc -= Time.fixedDeltaTime;
					Time.inFixed = true;
					CallAll("FixedUpdate");
					Physics.Step(Time.fixedDeltaTime);
					Time.inFixed = false;
					Starts();
				}
				Starts();
				CallAll("Update");
				Coroutines.Run();
				// Called once per frame here. Unity calls OnGUI once per GUI event, so at least a
				// layout and a repaint pass each frame.
				CallAll("OnGUI");
				while (toDestroy.Count > 0) { Object o = toDestroy[0]; toDestroy.RemoveAt(0); DestroyNow(o); }
				if (levelToLoad != null) { string l = levelToLoad; levelToLoad = null; Load(l); }
			}
			finally { Time.inFixed = false; running = false; }
		}

		// ---- scenes ----
		internal static void LoadLevel(string name)
		{
			if (!scenes.Exists(s => s.Key == name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			if (running && !building) levelToLoad = name; else Load(name);
		}

		internal static string SceneName(int index) { return index >= 0 && index < scenes.Count ? scenes[index].Key : null; }

		static void Load(string name)
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed && g.tr.parentT == null && !g.keep) DestroyNow(g);
			toDestroy.Clear();
			Application.loadedLevelName = name;
			building = true;
			try { scenes.Find(s => s.Key == name).Value?.Invoke(); }
			finally { building = false; }
			WakePending();
		}
	}
}
