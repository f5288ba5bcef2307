using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Plays the music and the sound effects for every scene. Settings stores "playFx" and
/// "playSound" as 1 when audio is off; effects and music are then not started.
/// </summary>
public class AudioManager : MonoBehaviour {
    static AudioManager instance;
    public AudioSource MusicSource;
    public AudioSource FxSource;
    List<AudioSource> LoopingSources = new List<AudioSource>();
    // The music asked for last, played again by StartAudio.
    clsAudio CurrentMusic;

    /// <summary>
    /// The one manager, kept across scene loads; made on first use when no scene placed one.
    /// </summary>
    public static AudioManager Instance {
        get {
            if (instance == null) {
                instance = FindObjectOfType<AudioManager>();
                if (instance == null)
                    instance = new GameObject("AudioManager").AddComponent<AudioManager>();
                DontDestroyOnLoad(instance.gameObject);
            }
            return instance;
        }
    }

    void Awake() {
        // A manager placed again by a reloaded scene gives way to the one kept.
        if (instance != null && instance != this) {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public static void PlaySoundFx(clsAudio audio) {
        if (audio == null || audio.Clip == null || P31Prefs.getInt("playFx") == 1)
            return;
        AudioManager m = Instance;
        if (audio.isLooping) {
            AudioSource s = m.NewSource();
            s.clip = audio.Clip;
            s.volume = audio.Volume;
            s.loop = true;
            s.Play();
            m.LoopingSources.Add(s);
        }
        else {
            if (m.FxSource == null)
                m.FxSource = m.NewSource();
            m.FxSource.PlayOneShot(audio.Clip, audio.Volume);
        }
    }

    public static void StopLooping(clsAudio audio) {
        if (audio == null)
            return;
        List<AudioSource> sources = Instance.LoopingSources;
        foreach (AudioSource s in sources.FindAll(m => m.clip == audio.Clip)) {
            s.Stop();
            sources.Remove(s);
            Destroy(s);
        }
    }

    /// <summary>
    /// Switches the music to this sound; with music off it is only remembered for StartAudio.
    /// </summary>
    public static void PlayMusic(clsAudio audio) {
        AudioManager m = Instance;
        m.CurrentMusic = audio;
        if (audio == null || audio.Clip == null || P31Prefs.getInt("playSound") == 1)
            return;
        if (m.MusicSource == null)
            m.MusicSource = m.NewSource();
        m.MusicSource.clip = audio.Clip;
        m.MusicSource.volume = audio.Volume;
        m.MusicSource.loop = true;
        m.MusicSource.Play();
    }

    AudioSource NewSource() {
        AudioSource s = gameObject.AddComponent<AudioSource>();
        s.playOnAwake = false;
        return s;
    }

    public void StartAudio() {
        PlayMusic(CurrentMusic);
    }

    public void StopAllAudio() {
        if (MusicSource != null)
            MusicSource.Stop();
        if (FxSource != null)
            FxSource.Stop();
        foreach (AudioSource s in LoopingSources) {
            s.Stop();
            Destroy(s);
        }
        LoopingSources.Clear();
    }
}
