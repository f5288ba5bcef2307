// Stands in for the Unity engine: coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string method;
		internal bool done;
		internal object wait;       // what the routine yielded last
		internal int frame;         // frame of the last yield
		internal float resumeAt;    // for WaitForSeconds
		internal Coroutine parent;  // waiting on this one
	}

	// Runs the coroutines: each resumes in its phase of the frame once what it yielded is satisfied.
	internal static class Coroutines
	{
		internal static List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (method == null) { string n = routine.GetType().Name; if (n.StartsWith("<") && n.IndexOf('>') > 1) method = n.Substring(1, n.IndexOf('>') - 1); }
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method };
			if (owner == null || !owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner?.name + "' is inactive!"); c.done = true; return c; }
			all.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, Predicate<Coroutine> match)
		{
			foreach (Coroutine c in all.ToArray()) if (c.owner == (object)owner && match(c)) { c.done = true; all.Remove(c); }
		}

		internal static void StopAll(MonoBehaviour owner) { Stop(owner, c => true); }

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more || c.done) { Finish(c); return; }
			object w = c.routine.Current;
			c.wait = w; c.frame = Time.frameCount;
			if (w is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
			else if (w is IEnumerator ie) { Coroutine child = Start(c.owner, ie, null); c.wait = child; if (child.done) Advance(c); }
			else if (w is Coroutine cr && cr.done) Advance(c);
			else if (w is Coroutine cr2) cr2.parent = c;
		}

		static void Finish(Coroutine c)
		{
			c.done = true; all.Remove(c);
			Coroutine p = c.parent;
			if (p != null && !p.done && p.wait == c) Advance(p);
		}

		static bool Ready(Coroutine c, int phase)
		{
			object w = c.wait;
			if (w is WaitForEndOfFrame) return phase == 2;
			if (phase != 1) return false;
			if (w is Coroutine cr) return cr.done;
			if (w is WWW www) return www.WaitDone();
			if (Time.frameCount <= c.frame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
			return true;
		}

		// phase 1: after Update; 2: end of frame.
		internal static void Run(int phase)
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (c.done) continue;
				if (c.owner == null || !c.owner.go.activeInHierarchy) { c.done = true; all.Remove(c); continue; }
				if (Ready(c, phase)) Advance(c);
			}
		}
	}
}
