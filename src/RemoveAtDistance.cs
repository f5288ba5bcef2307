using UnityEngine;

/// <summary>
/// Sits on a block's "FP" (its far end). Once the runner is past it (along the block's heading, so
/// also after turning off just before it) and Distance away, StageSpawner adds the next block at the
/// track's end and drops the oldest one; each block asks once.
/// </summary>
public class RemoveAtDistance : MonoBehaviour {

	public float Distance = 10;

	void Update()
	{
		MyCharacterController2 runner = MyCharacterController2.Instacne;
		if (runner == null || StageSpawner.Instance == null)
			return;
		Vector3 away = runner.transform.position - transform.position;
		if (Vector3.Dot(away, transform.forward) > 0 && away.magnitude > Distance)
		{
			StageSpawner.Instance.AddBlokc();
			Destroy(this);
		}
	}
}
