using UnityEngine;
using System.Collections.Generic;
using UniSwipe;

/// <summary>
/// Queues the player's actions for the runner: arrow keys (or A/D/W/S, space) and swipes. The runner
/// takes them from the front of ActionPool. isLeftSwipe/isRightSwipe tell the side of the last
/// sideways action; isDumSwip marks an action queued by the game itself (WallExit), not the player.
/// </summary>
public class InPuts : MonoBehaviour {

	public static InPuts Instance;
	public List<enumInputAction> ActionPool = new List<enumInputAction>();
	[HideInInspector]
	public bool isLeftSwipe;
	[HideInInspector]
	public bool isRightSwipe;
	[HideInInspector]
	public bool isDumSwip;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		Swipe.OnSwipeDetected += HandleSwipe;
	}

	void OnDisable()
	{
		Swipe.OnSwipeDetected -= HandleSwipe;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.A))
			AddAction(enumInputAction.left);
		if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.D))
			AddAction(enumInputAction.rihgt);
		if (Input.GetKeyDown(KeyCode.UpArrow) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.Space))
			AddAction(enumInputAction.jump);
		if (Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.S))
			AddAction(enumInputAction.down);
	}

	void HandleSwipe(object sender, SwipeArgs e)
	{
		switch (e.Swipe.Direction)
		{
		case enumSwip.left:
			AddAction(enumInputAction.left);
			break;
		case enumSwip.Right:
			AddAction(enumInputAction.rihgt);
			break;
		case enumSwip.Up:
			AddAction(enumInputAction.jump);
			break;
		case enumSwip.Down:
			AddAction(enumInputAction.down);
			break;
		}
	}

	/// <summary>
	/// A player's action: a sideways one also records its side.
	/// </summary>
	public void AddAction(enumInputAction action)
	{
		isDumSwip = false;
		if (action == enumInputAction.left || action == enumInputAction.rihgt)
		{
			isLeftSwipe = action == enumInputAction.left;
			isRightSwipe = !isLeftSwipe;
		}
		ActionPool.Add(action);
	}
}
