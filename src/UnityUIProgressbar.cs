/*
 * Slides a RectTransform sideways so it shows CurrentValue as a percentage. Updates begin 0.1
 * seconds after Start.
 */
using UnityEngine;
using System.Collections;

public class UnityUIProgressbar : MonoBehaviour {

	public float CurrentValue = 100;
	public RectTransform Background;
	public float MinVal;
	public float MaxVal;
	float CashY;


	private bool isStart;


	// Use this for initialization
	void Start () {
		if (Background==null) {
			Background = GetComponent<RectTransform>();
		}
	
		// Despite their names, MaxVal holds the starting x position and MinVal holds the width;
		// any values set in the Inspector are overwritten here.
		MaxVal = Background.localPosition.x;
		MinVal = Background.rect.width;
		CashY = Background.localPosition.y;

		StartCoroutine(DelayProgress());
	}
	
	// Update is called once per frame
	void Update () {
	
		if(!isStart)
			return;

		// Example: with start x 0 and width 200, a value of 25 gives 0-(200-50) = -150. A value of
		// 100 leaves the bar at its start x, and the result is capped at 100.
		float myposX = MaxVal-(MinVal- MinVal*CurrentValue/100);
		if(myposX>100)
			myposX = 100;

		Background.localPosition = new Vector3(myposX,CashY,0);

	}




	IEnumerator DelayProgress() 
	{
		yield return new WaitForSeconds(0.1f);
		isStart = true;
	}
	
}
