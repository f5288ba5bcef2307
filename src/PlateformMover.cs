/*
 * Moves the world rather than the player: each frame it shifts this object opposite to the current
 * heading by Speed units per second. For example, Forward moves it toward negative z.
 * GetCurrentDirection returns the heading after a left or right turn, using the same table as
 * GeneratePlateform.GetCurrentDirection. Player writes that result back into currentDirection.
 */
using UnityEngine;

public class PlateformMover : MonoBehaviour
{
	/// <summary>
	/// Set in Start, and Player reads it inside its trigger handlers.
	/// </summary>
	public static PlateformMover Instance;

	public enumDirection currentDirection;
	/// <summary>
	/// Units per second, scaled by Time.deltaTime each frame.
	/// </summary>
	public float Speed = 10;
	// Use this for initialization
	void Start ()
	{
		Instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{

		switch (currentDirection)
		{
			case enumDirection.Forward :
				transform.position -= Vector3.forward*Speed*Time.deltaTime;
				break;
			case enumDirection.Backward:
				transform.position += Vector3.forward*Speed*Time.deltaTime;
				break;
			case enumDirection.Left:
				transform.position -= Vector3.left*Speed*Time.deltaTime;
				break;
			case enumDirection.Right:
				transform.position += Vector3.left*Speed*Time.deltaTime;
				break;
		}
		
	}



	public enumDirection GetCurrentDirection( bool isLift)
	{
		if (currentDirection == enumDirection.Forward)
		{
			if (isLift)
			{
				return enumDirection.Left;
			}
		
			return enumDirection.Right;
		}

		
		if (currentDirection == enumDirection.Left)
		{
			
			if (isLift)
			{
				return enumDirection.Backward;
			}

			
			return enumDirection.Forward;
		}

		if (currentDirection == enumDirection.Backward)
		{
			if (isLift)
			{
				return enumDirection.Right;
			}

			
			return enumDirection.Left;
		}

		if (currentDirection == enumDirection.Right)
		{
			if (isLift)
			{
				return enumDirection.Forward;
			}

			
			return enumDirection.Backward;
		}

		return enumDirection.Forward;

	}
}
