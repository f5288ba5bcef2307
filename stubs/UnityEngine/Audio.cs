// Stands in for the Unity engine: record-only audio (what is playing, at what volume).
using System;

namespace UnityEngine
{
	public class AudioClip : Object { }

	// Plays until stopped (clips have no length here); playOnAwake is only recorded.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop, playOnAwake = true;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { }
	}

}
