using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// Starts the level game: holds its UI and plays its sounds by name.
    /// </summary>
    public class GameLaunchController : MonoBehaviour
    {
        public static GameLaunchController instance;
        public GamePlay_UI gamePlay_UI;
        public AudioClip[] Sounds;

        void Awake()
        {
            instance = this;
        }

        public void OnPlaySound(AudioSource source, string soundName)
        {
            foreach (AudioClip clip in Sounds)
            {
                if (clip.name == soundName)
                {
                    source.clip = clip;
                    source.Play();
                    return;
                }
            }
        }
    }
}
