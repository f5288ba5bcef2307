using UnityEngine;

/// <summary>
/// The revive offer's countdown, on the revive popup. It starts when the popup shows; when
/// ReviewTime has run out without a revive taken (isReviewStarted), the run ends and the game over
/// screen shows. StopProgress holds it (buy pack popup open), StartUpdateProgress lets it run on.
/// </summary>
public class Review : MonoBehaviour {

	public static Review Instance;
	public float ReviewTime = 5;
	[HideInInspector]
	public bool isReviewStarted;

	private float TimeLeft;
	private bool isInProgress;

	void OnEnable()
	{
		Instance = this;
		isReviewStarted = false;
		TimeLeft = ReviewTime;
		StartUpdateProgress();
	}

	public void StartUpdateProgress()
	{
		isInProgress = true;
	}

	public void StopProgress()
	{
		isInProgress = false;
	}

	void Update()
	{
		if (!isInProgress || isReviewStarted)
			return;
		TimeLeft -= Time.deltaTime;
		if (TimeLeft <= 0)
		{
			isInProgress = false;
			GUIUpdate.Instance.ShowGameOver();
		}
	}
}
