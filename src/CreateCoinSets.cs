/*
 * Rebuilds a row of SObject copies when asked. UpdateCoins removes the old children, then places
 * NumberOfTimes new ones, starting at this object's position and stepping by Distance each time.
 */
using UnityEngine;

public class CreateCoinSets : MonoBehaviour {
	
	public Vector3 Distance;
	public int NumberOfTimes;
	public GameObject SObject;
	
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void UpdateCoins()
	{
		
		Vector3 startPos = this.transform.position;
		
		Transform[] mychilderns = GetComponentsInChildren<Transform>();
		foreach(Transform child in mychilderns)
		{
			// GetComponentsInChildren includes this object's own transform, so it is skipped here
			// to avoid destroying the parent.
			if(child == this.transform)
				continue;
			Destroy(child.gameObject);
		}
		
		for (int i=0; i<NumberOfTimes; i++) {
			
			GameObject newGameObject = (GameObject)Instantiate(SObject);
			newGameObject.transform.position = startPos;
			newGameObject.transform.parent = this.transform;
			// For example, with Distance (0,0,2) and three copies, the copies sit at z+0, z+2 and
			// z+4.
			startPos += Distance;
			
		}			
		
	}

}
