/*
 * Runs trigger-based tutorial prompts. On enable, each instance picks a hint object by TIndex from
 * ReferenceObject. When the Player enters while not in expectionPostion, it shows that hint once,
 * hands it to MyCharacterController2 and marks the step in the static T1 to T5 flags. Entering
 * already in the expected position marks the step done and restores normal speed instead. Once
 * steps 1 to 4 are done, it saves IsTutComplete, sends an analytics event and credits the
 * Tutorials mission task.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class tutorials : MonoBehaviour {
	/// <summary>
	/// Static reference to the last instance that showed a hint; each new prompt overwrites it.
	/// </summary>
	public static  tutorials currentTutrial;
	/// <summary>
	/// The static step flags last for the session but are never saved; only the final IsTutComplete
	/// key is written to PlayerPrefs.
	/// </summary>
	public static bool T1;
	public static bool T2;
	public static bool T3;
	public static bool T4;
	public static bool T5;
	
	[HideInInspector]
	public GameObject Tutrials;
	public int TIndex;
	public Vector3 initialOffSet;
	public Vector3 Offset;
	bool isUsed = false;
	
	public enumCharacterPostion expectionPostion = enumCharacterPostion.none;
	
	void OnEnable()
	{
		// A TIndex outside 1 to 5 leaves Tutrials null. Steps 3 and 4 share the "SlideUnder" hint,
		// and steps 2 and 5 share "Jump".
		switch(TIndex)
		{
		case 1:
			Tutrials = ReferenceObject.Instance.referenceObjects.Find((GameObject m)=> m.name == "SlideRight");
			break;
		case 2:
			Tutrials = ReferenceObject.Instance.referenceObjects.Find((GameObject m)=> m.name == "Jump");
			break;
		case 3:
			Tutrials = ReferenceObject.Instance.referenceObjects.Find((GameObject m)=> m.name == "SlideUnder");
			break;
		case 4:
			Tutrials = ReferenceObject.Instance.referenceObjects.Find((GameObject m)=> m.name == "SlideUnder");
			break;
		case 5:
			Tutrials = ReferenceObject.Instance.referenceObjects.Find((GameObject m)=> m.name == "Jump");
			break;
			
		}
	}
	
	void OnTriggerEnter (Collider other)
	{  
		// Once completion is saved, every tutorial trigger is ignored, including on later runs.
		int isTuotial = PlayerPrefs.GetInt("IsTutComplete",0);
		if(isTuotial ==1)
			return;

		if(MyCharacterController2.Instacne.isReversInProgress)
			return;
		
		if(other.tag == "Player")
		{
			// The player is already making the expected move, so the step counts as done without a
			// hint. Step 5 is never recorded on this path.
			if(MyCharacterController2.Instacne.CurrentPosition == expectionPostion)
			{
				MyCharacterController2.Instacne.BackToNormalSpeed();
				if(TIndex == 1)
				{
					T1 = true;
				}
				if(TIndex == 2)
				{
					T2 = true;
				}
				if(TIndex == 3)
				{
					T3 = true;
				}
				if(TIndex == 4)
				{
					T4 = true;
				}
			}
			else
			{
			// From here the player is not in the expected position. Each step's hint appears only
			// while its flag is still false, so it shows at most once per session.
			MyCharacterController2.Instacne.GuiUpdate.SetActive(true);
			isUsed = true;
			
			if(TIndex == 1 && T1 == false)
			{	
				Tutrials.SetActive(true);
				T1 = true;
				StartCoroutine(StopMoving());
				MyCharacterController2.Instacne.isTut = true;
				MyCharacterController2.Instacne._gester = 1;
				MyCharacterController2.Instacne.Finger = Tutrials;
				MyCharacterController2.Instacne.animatior.enabled = false;
				currentTutrial = this;
			}
			if(TIndex == 2 && T2 == false)
			{
				Tutrials.SetActive(true);
				T2 = true;
				
				StartCoroutine(StopMoving());
				MyCharacterController2.Instacne.isTut = true;
				MyCharacterController2.Instacne._gester = 2;
				MyCharacterController2.Instacne.Finger = Tutrials;
				MyCharacterController2.Instacne.animatior.enabled = false;
				currentTutrial = this;
			}
			if(TIndex == 3 && T3 == false)
			{
				Tutrials.SetActive(true);
				T3 = true;
				
				StartCoroutine(StopMoving());
				MyCharacterController2.Instacne.isTut = true;
				MyCharacterController2.Instacne._gester = 3;
				MyCharacterController2.Instacne.Finger = Tutrials;
				MyCharacterController2.Instacne.animatior.enabled = false;
				currentTutrial = this;
			}
			if(TIndex == 4 && T4 == false)
			{
				Tutrials.SetActive(true);
				T4 = true;
				
				StartCoroutine(StopMoving());
				MyCharacterController2.Instacne.isTut = true;
				MyCharacterController2.Instacne._gester = 4;
				MyCharacterController2.Instacne.Finger = Tutrials;
				MyCharacterController2.Instacne.animatior.enabled = false;
				currentTutrial = this;
			}
			
			if(TIndex == 5 && T5 == false)
			{
				Tutrials.SetActive(true);
				T5 = true;
				
				StartCoroutine(StopMoving());
				MyCharacterController2.Instacne.isTut = true;
				MyCharacterController2.Instacne._gester = 5;
				MyCharacterController2.Instacne.Finger = Tutrials;
				MyCharacterController2.Instacne.animatior.enabled = false;
				currentTutrial = this;
			}
			}
			// Step 5 is not required for completion. Once the key is saved, the early return above
			// stops later triggers, so this block runs at most once per run.
			if(T1 && T2 && T3 && T4)
			{
				PlayerPrefs.SetInt("IsTutComplete",1);
				GA.API.Design.NewEvent("Tutorials_Complete",1);
				
				if(MissionEngine.Instance.CurrentMisstion.ItemsToCollect.Exists((clsItemsToCollect m) => m.Items == enumMisstionTask.Tutorials))
				{
					
					clsItemsToCollect myItemsc = MyCharacterController2.Instacne.collectedItems.Find((clsItemsToCollect m)=>m.Items == enumMisstionTask.Tutorials);
					if(myItemsc == null)
					{
						myItemsc = new clsItemsToCollect();
						myItemsc.Items = enumMisstionTask.Tutorials;
						MyCharacterController2.Instacne.collectedItems.Add(myItemsc);
					}
					// The count is set to 3 rather than incremented, so repeated credit cannot
					// push it higher.
					myItemsc.numberOfItemsToCollect = 3;
				}
				
				MyCharacterController2.Instacne.UpdateCollectedItemsProgress(enumMisstionTask.Tutorials);
				
			}
			
			
			
			
		}
		
	}
	
	
	IEnumerator StopMoving() 
	{
		
		yield return new WaitForSeconds(2);
	}
}
