using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// Holds whether the level is being edited at run time.
    /// </summary>
    public class LevelModelController : MonoBehaviour
    {
        public static LevelModelController ins;
        public bool isSceneEdit = false;

        void Awake()
        {
            ins = this;
        }
    }
}
