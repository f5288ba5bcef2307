// Stands in for the Unity engine: record-only animation (Animator parameters and state, legacy Animation states).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] Dictionary<string, bool> parameters = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out bool b) && b; }
		// A trigger stays set (there is no state machine here to consume it).
		public void SetTrigger(string name) { parameters[name] = true; }
	}

	public class AnimationState
	{
		public float speed = 1f;
		public bool enabled;
	}

	// Named states: Play/CrossFade make one the playing state until Stop or another plays.
	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState();
			return s;
		}
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			State(name).enabled = true;
			return true;
		}
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
	}
}
