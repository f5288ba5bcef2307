/*
 * Reads the saved current mission index on start and unlocks up to two level entries once that
 * index reaches 10 or 20. It then fills Grid with one bulleted label for each goal of the matching
 * mission. Missions are looked up by MissionID, not by list position. The file also declares two
 * serializable data classes, one for a mission and one for a goal.
 */
using UnityEngine;
using System.Collections.Generic ;

public class Mission : MonoBehaviour {

    public static Mission Instence;
    public delegate void MissionComplateDelegate();
    public static event MissionComplateDelegate OnMissionComplate ;

    public GameObject Misstion10; 
    public GameObject Misstion20;
    public int CurrentMisstionIndex ;
    public int LastMissionCompletedIndex ;

    public GameObject MisstionTemplate ; 
    public GameObject Grid ;  
    public List<clsMisstion> Missions = new List<clsMisstion>();

	void Start () {
        Instence = this;

        CurrentMisstionIndex = P31Prefs.getInt("GetCurrentMissionIndex");
        LastMissionCompletedIndex = P31Prefs.getInt("LastMissionCompletedIndex");

        // At 10 or more, the first lock's parent LevelLocked is marked unlocked and the lock
        // object is hidden. At 20 or more, both blocks run.
        if (CurrentMisstionIndex >= 10)
        {
            Misstion10.transform.parent.GetComponent<LevelLocked>().isUnLocked = true;
            Misstion10.SetActive(false);
        }

        if (CurrentMisstionIndex >= 20)
        {
            Misstion20.transform.parent.GetComponent<LevelLocked>().isUnLocked = true;
            Misstion20.SetActive(false);
        }

        LoadMisstionList();
        
	}

    private void LoadMisstionList()
    {
        // Requires an entry whose MissionID equals the saved index. Matching is by ID, so the
        // order of the list does not matter.
        clsMisstion _CuMs = Missions.Find(m => m.MissionID == CurrentMisstionIndex);

        foreach (clsItemsToCollect ITC in _CuMs.ItemsToCollect)
        {
            GameObject go=(GameObject)GameObject.Instantiate(MisstionTemplate);
            go.GetComponent<MissionTemplate>().MisstionLable.text = "● " + ITC.LabelDescription;
            // Parenting under Grid and then resetting localScale to 1 keeps each row at the grid's
            // own scale.
            go.transform.parent = Grid.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
        }
    }

}

[System.Serializable]
public class ClsMission
{
    public int MissionIndex ; 
    public string MissionTitle = string.Empty;

    public List<ClsMissionDetails> MissionDetails = new List<ClsMissionDetails>();

}

[System.Serializable]
public class ClsMissionDetails
{
    public enumMissionType MissionType; 
    public int Amount ; 

    public bool NotInSameGame;

    public string DisplayDiscripation;
}
