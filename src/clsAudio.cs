using UnityEngine;

/// <summary>
/// One sound as the scene sets it: the clip, its volume, and whether it keeps looping until
/// AudioManager.StopLooping stops it.
/// </summary>
[System.Serializable]
public class clsAudio
{
    public AudioClip Clip;
    public float Volume = 1;
    public bool isLooping;
}
