/*
 * Holds the mission list and the player's progress during a run. Start reads the saved indexes,
 * picks the current mission by list position, and prepares the stage from the saved block id
 * before spawning begins. Two checks compare the character's collected items against the current
 * mission's goals. CheckIfCurrentMissionIsComplete advances the in-memory index.
 * CheckIsMisstionComplete leaves that index unchanged and latches isMisstionComplate. Both save
 * the next index, clamped to the last mission.
 */
using UnityEngine;
using System.Collections.Generic ;

public class MissionEngine : MonoBehaviour {

    public static MissionEngine Instance ;
    public StageSpawner stageSpawner;
    public MyCharacterController2 Character;
    public LightMapChanger lightMapChanger;
    
    [HideInInspector]
    public int CurrentMisstionIndex ;
    [HideInInspector]
    public int LastMissionCompletedIndex ;
    [HideInInspector]
    public clsMisstion CurrentMisstion;

    public bool isMisstionComplate = false ; 

    public List<clsMisstion> Missions = new List<clsMisstion>();

    /// <summary>
    /// Setting Instance in OnEnable makes it available to the Start methods of other objects in the
    /// scene.
    /// </summary>
    void OnEnable()
    {
        Instance = this;
    }

	// Use this for initialization
	void Start () {
        CurrentMisstionIndex = P31Prefs.getInt("GetCurrentMissionIndex");
        LastMissionCompletedIndex = P31Prefs.getInt("LastMissionCompletedIndex");
        // Indexed by list position, so the saved index must lie within the range of Missions.
        CurrentMisstion = Missions[CurrentMisstionIndex];
        // Defaults to 0. The same block id selects both the light map and the stage speed.
        int blockId = PlayerPrefs.GetInt("getBlockId", 0);
       lightMapChanger.LoadLIghtMap(blockId);
       stageSpawner.StarSpeedChange(blockId);
        stageSpawner.StartUpTurnBased();
	}

    public void CheckIfCurrentMissionIsComplete() {
        // Returns early without saving anything if any goal's item has not been collected or its
        // count is below the required amount.
        foreach (clsItemsToCollect ITC in CurrentMisstion.ItemsToCollect) {
            clsItemsToCollect _ITC = Character.collectedItems.Find(m => m.Items == ITC.Items);
            if (_ITC == null)
                return ; 
            else {
                if(_ITC.numberOfItemsToCollect < ITC.numberOfItemsToCollect)
                    return ; 
            }
        }
        // With a last-completed index of 2 and a current index of 3, the value 3 is saved. The
        // in-memory LastMissionCompletedIndex is not updated.
        if (LastMissionCompletedIndex <= CurrentMisstionIndex)
        {
            P31Prefs.setInt("LastMissionCompletedIndex", CurrentMisstionIndex);
        }
        CurrentMisstionIndex = CurrentMisstionIndex + 1;

        // Clamped to the final entry. With 5 missions, completing index 4 leaves the index at 4.
        if (CurrentMisstionIndex >= Missions.Count)
        {
            CurrentMisstionIndex = Missions.Count - 1;
        }

        P31Prefs.setInt("GetCurrentMissionIndex", CurrentMisstionIndex);
    
    }

    public bool CheckIsMisstionComplete()
    {
        // Latched result: once a completion has been saved, later calls skip both the check and
        // the saves.
        if (isMisstionComplate)
            return true;
        clsMisstion currentMission = Instance.CurrentMisstion;
        bool MisstionComplate = false;
        // Every goal must be met. An empty ItemsToCollect leaves MisstionComplate false, so a
        // mission with no goals returns false.
        foreach (clsItemsToCollect ITC in currentMission.ItemsToCollect)
        {
            clsItemsToCollect _ITC = Character.collectedItems.Find(m => m.Items == ITC.Items);
            if (_ITC != null)
            {
             MisstionComplate = _ITC.numberOfItemsToCollect >= ITC.numberOfItemsToCollect;
            
            }
            else
                return false ;
        
        
            if(!MisstionComplate)
                return false;
        }

        if (MisstionComplate)
        {
            // Writes the last-completed index unconditionally and leaves CurrentMisstionIndex and
            // CurrentMisstion unchanged for the rest of the run.
            P31Prefs.setInt("LastMissionCompletedIndex", CurrentMisstionIndex);
            int _temp = CurrentMisstionIndex + 1;


            if (_temp >= Missions.Count)
            {
                _temp = Missions.Count - 1;
            }
            P31Prefs.setInt("GetCurrentMissionIndex", _temp);
            isMisstionComplate = true;
        }
        return MisstionComplate;
    
    
    }

}

/// <summary>
/// A mission's goals are matched against the character's collected items by their Items value.
/// </summary>
[System.Serializable]
public class clsMisstion
{
    public int MissionID;
    public int BlockID ; 
    public List < clsItemsToCollect > ItemsToCollect = new List<clsItemsToCollect>();
}

/// <summary>
/// Serves both as a goal, where the count is the required amount, and as a collected-items entry,
/// where the count is the amount gathered.
/// </summary>
[System.Serializable]
public class clsItemsToCollect
{
    public enumMisstionTask Items;
    public int numberOfItemsToCollect;
    public string LabelDescription = string.Empty;
    
}
