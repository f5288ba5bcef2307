// Stands in for the Unity engine: record-only animation (Animator parameters and state, legacy Animation states).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		public float speed = 1f;
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		[NonSerialized] public string currentState;   // last state played
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { return parameters.TryGetValue(name, out object v) && v is bool b && b; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { return parameters.TryGetValue(name, out object v) && v is float f ? f : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { return parameters.TryGetValue(name, out object v) && v is int i ? i : 0; }
		// A trigger stays set until reset (there is no state machine here to consume it).
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { currentState = stateName; }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1f, time;
		public bool enabled;
	}

	// Named states: Play/CrossFade make one the playing state until Stop or another plays.
	public class Animation : Behaviour
	{
		[NonSerialized] Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { return State(name); } }
		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out AnimationState s)) states[name] = s = new AnimationState { name = name };
			return s;
		}
		public bool Play(string name)
		{
			foreach (AnimationState s in states.Values) s.enabled = false;
			AnimationState st = State(name); st.enabled = true; st.time = 0;
			return true;
		}
		public void CrossFade(string name, float fadeLength = 0.3f) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = State(name); s.enabled = false; s.time = 0; }
		public bool IsPlaying(string name) { return states.TryGetValue(name, out AnimationState s) && s.enabled; }
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.enabled) return true; return false; } }
	}
}
