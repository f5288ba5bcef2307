/*
 * Steers on junction and corner triggers, and eases the model toward its heading and target point.
 * Update lerps the rotation toward the yaw for d and the x/z position toward TargetPos, keeping
 * the current height. A TTrigger picks a side at random, turns PlateformMover, and passes the
 * trigger's node to GeneratePlateform.ChangeBlock. LTrigger and RTrigger turn a fixed way, start
 * SpawnObject for the trigger's parent block, and snap the player to the trigger.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public float RotationSpeed = 10;
	private enumDirection d;
	
	/// <summary>
	/// Starts at zero, so until the first TTrigger the player is pulled toward x=0, z=0.
	/// </summary>
	private Vector3 TargetPos = Vector3.zero;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch (d)
		{
			case enumDirection.Forward :
			{
				// The factor is deltaTime*RotationSpeed, so at 60 fps and a speed of 10 each frame
				// closes about a sixth of the remaining angle; the turn eases out instead of
				// ending at a fixed time.
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 0, 0)),
					Time.deltaTime * RotationSpeed);
				break;

			}
			case enumDirection.Backward:
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 180, 0)),
					Time.deltaTime * RotationSpeed);

				break;

			}
			case enumDirection.Left:
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, -90, 0)),
					Time.deltaTime * RotationSpeed);
				break;

			}
			case enumDirection.Right:
			{
				transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.Euler(new Vector3(0, 90, 0)),
					Time.deltaTime * RotationSpeed);
				break;
			}
		}

		// Uses the same factor as the rotation, so position and turn settle at the same rate.
		transform.position =Vector3.Lerp(transform.position,
			new Vector3(TargetPos.x,transform.position.y,TargetPos.z),
			Time.deltaTime * RotationSpeed);
	}

	void OnTriggerEnter(Collider other)
	{

		

		if (other.tag=="TTrigger")
		{
			bool isLeft = false;
			// The integer Range(0,2) returns 0 or 1, giving each side an even chance.
			if (UnityEngine.Random.Range(0,2)==0)
			{
				 d = PlateformMover.Instance.GetCurrentDirection(true);
				isLeft = true;
			}
			else
			{
				d =PlateformMover.Instance.GetCurrentDirection(false);
				isLeft = false;
			}

			// Changing PlateformMover's heading changes the direction the world scrolls.
			PlateformMover.Instance.currentDirection = d;
			TargetPos = other.transform.position;

			
			// If the trigger object has no NodeReference, GetComponent returns null and reading
			// ReferenceNode throws.
			clsDirectionNode cNode = other.GetComponent<NodeReference>().ReferenceNode;
			GeneratePlateform.Instance.ChangeBlock(cNode,isLeft);
		}

		if (other.tag =="LTrigger")
		{
			d = PlateformMover.Instance.GetCurrentDirection(true);
			PlateformMover.Instance.currentDirection = d;
			// The coroutine runs on this component, so it stops if this object is disabled or
			// destroyed.
			StartCoroutine(GeneratePlateform.Instance.SpawnObject(other.transform.parent.gameObject));
			transform.position = other.transform.position;
		}
		
		if (other.tag =="RTrigger")
		{
			d = PlateformMover.Instance.GetCurrentDirection(false);
			PlateformMover.Instance.currentDirection = d;
			StartCoroutine(GeneratePlateform.Instance.SpawnObject(other.transform.parent.gameObject));
			transform.position = other.transform.position;
		}
		

	}

	/// <summary>
	/// The character model; the level game places the dropped key and coins around it.
	/// </summary>
	public GameObject MainCharacter;
}
