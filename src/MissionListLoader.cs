/*
 * Rebuilds a grid of goal labels for the current mission and shows each goal as met or unmet based
 * on the character's collected items. Met goals are drawn in italics in MissionCompletedColor. It
 * reads MissionEngine.Instance, so the engine must already be enabled.
 */
using UnityEngine;

public class MissionListLoader : MonoBehaviour {

    public GameObject Template ; 
    public GameObject Grid;
    public MyCharacterController2 Character ;
    public Color MissionCompletedColor = Color.green ;

    /// <summary>
    /// Lists one row per goal of the current mission each time the panel is enabled, removing the rows listed before.
    /// </summary>
    void OnEnable()
    {
        clsMisstion currentMission = MissionEngine.Instance.CurrentMisstion;

        // Destroy is deferred to the end of the frame, so the old rows still exist while the new
        // ones are added.
        foreach (Transform child in Grid.transform)
            Destroy(child.gameObject);

        foreach (clsItemsToCollect ITC in currentMission.ItemsToCollect)
        {
            clsItemsToCollect _ITC = Character.collectedItems.Find(m => m.Items == ITC.Items);

            bool MisstionComplate = false;

            if (_ITC != null)
            {
                // A goal is met once the collected count reaches the required one. For example, 3
                // of 3 is met and 2 of 3 is not. An item never collected counts as unmet.
                if (_ITC.numberOfItemsToCollect >= ITC.numberOfItemsToCollect)
                    MisstionComplate = true;
            }

            GameObject go=(GameObject)GameObject.Instantiate(Template);
            go.transform.parent = Grid.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.GetComponent<MissionTemplate>().MisstionLable.text = ITC.LabelDescription;

            if (MisstionComplate)
            {
                go.GetComponent<MissionTemplate>().MisstionLable.fontStyle = FontStyle.Italic;
                go.GetComponent<MissionTemplate>().MisstionLable.color = MissionCompletedColor;
            }

        }
    
    }
}
