using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The run scene's music: starts one of BackGroundSounds, chosen at random, and keeps its index so
/// the pause menu can return to it; PauseBackgroundSound is the music of the pause and game over
/// screens.
/// </summary>
public class PlayBackgroundSounds : MonoBehaviour {
    public static PlayBackgroundSounds Instance;
    public List<clsAudio> BackGroundSounds = new List<clsAudio>();
    public clsAudio PauseBackgroundSound = new clsAudio();
    public int SoundIndex;

    void Awake() {
        Instance = this;
    }

    void Start() {
        if (BackGroundSounds.Count == 0)
            return;
        SoundIndex = Random.Range(0, BackGroundSounds.Count);
        AudioManager.PlayMusic(BackGroundSounds[SoundIndex]);
    }
}
