/*
 * Each frame, asks the shared StageSpawner to add blocks once the character has moved past the
 * first block by more than one tile length. It also looks up the next higher Facebook leaderboard
 * entry for the character's distance. Start takes the same list object that
 * StageSpawner.Instance.Blocks holds, so blocks the spawner adds to it are seen here. Instance is
 * set in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class MoveStage : MonoBehaviour
{
    public static MoveStage Instance;
    [HideInInspector]
    public bool isStopMove = false;

    public float Speed;

    public float totalMetersTraveld = 0;

    [HideInInspector]
    public float CurrentRunningSpeed;

    [HideInInspector]
    public List<GameObject> Blockes = new List<GameObject>();

    public MyCharacterController2 myChar2;

    [HideInInspector]
    public StageSpawner _StageSpaner = new StageSpawner();

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // StageSpawner.Instance must exist by this point. The list is shared by reference, not
        // copied.
        Blockes = StageSpawner.Instance.Blocks;
        _StageSpaner = StageSpawner.Instance;
    }

    /// <summary>
    /// Holds the most recent next-higher entry. It is replaced only when the returned entry's Id
    /// differs.
    /// </summary>
    Facebook.LeaderboardEntry PLE = new Facebook.LeaderboardEntry();
    // Update is called once per frame
    void Update()
    {
        UpdateScoreFromFaceBook();
        CheckForSpawnStage();
    }

    void CheckForSpawnStage()
    {
        // The character may be created after this object, so the lookup is retried every frame
        // until it succeeds.
        if (myChar2 == null) { myChar2 = MyCharacterController2.Instacne; }
        if (myChar2 == null) { return; }
        if (Blockes.Count != 0)
        {
            // Spawns once the character's z passes the first block's z plus one tile. With the
            // block at z 0 and TileLength 30, spawning starts once the character is beyond z 30.
            if (Blockes[0].transform.position.z + StageSpawner.Instance.TileLength < myChar2.transform.position.z)
            {
                _StageSpaner.AddBlocks(false);
            }
        }
    }

    /// <summary>
    /// Spawns when the first block lies more than one tile length behind world z 0.
    /// </summary>
    void UpdateFirst()
    {
        if (Blockes.Count() != 0)
        {
            if (Blockes[0].transform.position.z < -StageSpawner.Instance.TileLength)
            {
                _StageSpaner.AddBlocks(false);
            }
        }
    }

    public void UpdateScoreFromFaceBook()
    { 
        // The character is looked up in CheckForSpawnStage, after this, and may not exist yet.
        if(FacebookManager.Instance.LoggedIn && myChar2 != null)
        {
            // Distance is floored to whole meters before the lookup, so 152.8 becomes 152.
            Facebook.LeaderboardEntry LE = FacebookFunctions.Instance.GetNextHigherScore(Mathf.FloorToInt(myChar2.TotlMetersWithExtra));
            if (LE != null)
            {
                // A result with the same Id leaves PLE unchanged.
                if (PLE.Id != LE.Id)
                {
                    PLE = LE;
                }
            }
        }
    }
}
