/*
 * On enable, sets the sibling MyProgressBar to the current mission index divided by LevelNeeded,
 * capped at 1; for example, index 4 of 10 gives 0.4.
 */
using UnityEngine;

public class UpdateLevelProgress : MonoBehaviour {

	public int LevelNeeded = 10;
	
	void OnEnable()
	{
		float ofset = float.Parse(Mission.Instence.CurrentMisstionIndex.ToString())/LevelNeeded;
		if(ofset>1)
		{
			GetComponent<MyProgressBar>().Value = 1;
		}
		else
		{
			GetComponent<MyProgressBar>().Value = ofset;
		}
	}
}
