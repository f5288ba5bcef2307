using UnityEngine;
using System.Collections;

namespace HexaBeatz
{
    /// <summary>
    /// The level game's play screen: the game-over panel, the run-time edit panel and the spawners it stops.
    /// </summary>
    public class GamePlay_UI : MonoBehaviour
    {
        public static GamePlay_UI instance;
        public GameObject GameOverPanel;
        public GameObject EditPanel;
        public GameObject KeyCoinSpawnController;
        public GameObject LevelSpawnController;
        /// <summary>
        /// Parent of every object the spawners made.
        /// </summary>
        public Transform SpawnedObjects;

        void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// The run ended against a wall: shows the game-over panel.
        /// </summary>
        public void OnCollisionWithWall()
        {
            GameOverPanel.SetActive(true);
        }

        public void MakeRunTimeEditing()
        {
            EditPanel.SetActive(LevelModelController.ins.isSceneEdit);
        }

        /// <summary>
        /// Stops the key and coin spawner, and the level spawner too when isDestroyLevelSpawn is true.
        /// </summary>
        public void DestroyKeyCoinSpawnController(bool isDestroyLevelSpawn)
        {
            Destroy(KeyCoinSpawnController);
            if (isDestroyLevelSpawn)
            {
                DestroyLevelSpawnController();
            }
        }

        public void DestroyLevelSpawnController()
        {
            Destroy(LevelSpawnController);
        }

        /// <summary>
        /// Destroys the spawned objects one a frame.
        /// </summary>
        public IEnumerator DestroyRemainingGameObjects()
        {
            Transform[] children = new Transform[SpawnedObjects.childCount];
            for (int i = 0; i < children.Length; i++)
            {
                children[i] = SpawnedObjects.GetChild(i);
            }
            foreach (Transform child in children)
            {
                Destroy(child.gameObject);
                yield return null;
            }
        }
    }
}
