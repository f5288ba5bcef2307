using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// isBackFromAd is set when the player is back from a full-screen ad; GameManager reads and clears it.
    /// </summary>
    public class FullScreenAdController : MonoBehaviour
    {
        public static FullScreenAdController instance;
        public bool isBackFromAd = false;

        void Awake()
        {
            instance = this;
        }
    }
}
