/*
 * Tracks the Player's contact with a wall. Entering counts one climbed wall in DataCenter. Leaving
 * while a left or right swipe is pending clears that swipe, sets isDumSwip and queues the opposite
 * action in InPuts.
 */
using UnityEngine;

public class WallExit : MonoBehaviour {

	public bool isLeft;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionExit(Collision collisionInfo)
	{


		if(collisionInfo.collider.tag == "Player")
		{
			if(InPuts.Instance.isLeftSwipe)
			{
				InPuts.Instance.isDumSwip = true;
				InPuts.Instance.isLeftSwipe = false;
				InPuts.Instance.ActionPool.Add(enumInputAction.rihgt);
			}

			if(InPuts.Instance.isRightSwipe)
			{
				InPuts.Instance.isDumSwip = true;
				InPuts.Instance.isRightSwipe = false;
				InPuts.Instance.ActionPool.Add(enumInputAction.left);
			}
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag== "Player")
		{
			DataCenter.totlClimpWalls ++;
		}
	}
}
