// Stands in for the Unity engine: record-only audio (what is playing, at what volume).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length;
		
		public AudioClip() { }
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	// Plays for the clip's length (a looping source, or a clip of unknown length, plays until stopped).
	public class AudioSource : Behaviour, ITicked
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, mute, playOnAwake = true;
		[NonSerialized] bool playing, awakePlayed;
		[NonSerialized] public float time;
		[NonSerialized] internal List<AudioClip> oneShots = new List<AudioClip>();
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = true; time = 0; }
		public void Stop() { playing = false; time = 0; }
		public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { if (clip != null) oneShots.Add(clip); }
		void ITicked.Tick(float dt)
		{
			if (!awakePlayed) { awakePlayed = true; if (playOnAwake && clip != null && enabled) Play(); }
			if (!playing || !enabled) return;
			time += Time.unscaledDeltaTime * Math.Abs(pitch);
			if (!loop && clip != null && clip.length > 0 && time >= clip.length) Stop();
		}
	}

}
