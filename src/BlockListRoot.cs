/*
 * Spawns one random fly-phase item under this root when the character starts flying, and destroys
 * it when flying ends. The item is picked from BlocksList.FlyItems entries whose GroupNo matches
 * the spawner's current block group.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockListRoot : MonoBehaviour
{
	[HideInInspector]
	public int GroupNo;

	[HideInInspector]
	public bool isAlreadySpawn;

	[HideInInspector]
	public GameObject FlyItems;

	void OnEnable(){
		MyCharacterController2.onFlyStarted += HandeOnFly;
		MyCharacterController2.onFlyFinished += HandlFinishFly;

	}

	void OnDisable(){
		MyCharacterController2.onFlyStarted -= HandeOnFly;
		MyCharacterController2.onFlyFinished -= HandlFinishFly;
	}

	void HandlFinishFly ()
	{
		if(FlyItems!=null)
			Destroy(FlyItems);
	}

	void HandeOnFly ()
	{
		if (isAlreadySpawn)
			return;
		// The root's block comes from the block group in play.
		GroupNo = StageSpawner.Instance.LoadBlockID;
		StartCoroutine (StartSpawning ());
	}

	IEnumerator StartSpawning(){


		// Waits a random 0 to 0.5 s before picking.
		yield return new WaitForSeconds (Random.Range (0F, 0.5F));

	  List<clsBlockList>  cb=	BlocksList.Instance.FlyItems.FindAll (m =>m.GroupNo == GroupNo);

		if (cb.Count != 0) {

			clsBlockList _cb=	cb [UnityEngine.Random.Range(0,cb.Count)];

			GameObject GB=(GameObject) Instantiate (_cb.BlocksList, transform.position, transform.rotation);
			GB.transform.parent = transform;
			FlyItems = GB;
		}
			
		    // Set even when no group entry matches, so later fly starts spawn nothing on this
		    // root.
		    isAlreadySpawn = true;
	}
}
