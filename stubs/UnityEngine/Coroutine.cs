// Stands in for the Unity engine: coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object wait;       // what the routine yielded last
		internal int frame;         // frame of the last yield
		internal float resumeAt;    // for WaitForSeconds
	}

	// Runs the coroutines after Update: each resumes once what it yielded is satisfied (a later frame, the seconds, the WWW).
	internal static class Coroutines
	{
		internal static List<Coroutine> all = new List<Coroutine>();

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (owner == null || !owner.go.activeInHierarchy) { Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!"); return c; }
			all.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopAll(MonoBehaviour owner) { all.RemoveAll(c => c.owner == (object)owner); }

		static void Advance(Coroutine c)
		{
			bool more;
			try { more = c.routine.MoveNext(); }
			catch (Exception e) { Debug.LogException(e); more = false; }
			if (!more) { all.Remove(c); return; }
			object w = c.routine.Current;
			c.wait = w; c.frame = Time.frameCount;
			if (w is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
		}

		static bool Ready(Coroutine c)
		{
			object w = c.wait;
			if (w is WWW www) return www.WaitDone();
			if (Time.frameCount <= c.frame) return false;
			if (w is WaitForSeconds) return Time.time >= c.resumeAt - 1e-5f;
			return true;
		}

		internal static void Run()
		{
			foreach (Coroutine c in all.ToArray())
			{
				if (!all.Contains(c)) continue;
				if (c.owner == null || !c.owner.go.activeInHierarchy) { all.Remove(c); continue; }
				if (Ready(c)) Advance(c);
			}
		}
	}
}
