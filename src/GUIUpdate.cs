using UnityEngine;

/// <summary>
/// The in-run GUI: the power-up bars, and the roots and popups the buttons open. When a runner dies
/// it offers the revive (ReviveRoot, or LostAtGate when the runner tripped at a gate); the offer's
/// countdown (Review) ending shows GameOverRoot.
/// </summary>
public class GUIUpdate : MonoBehaviour {

	public static GUIUpdate Instance;

	public GameObject PowerProgressBar;
	public GameObject MagnetProgressBar;
	public GameObject ScoreMultiplayerProgressBar;
	public GameObject pauseRoot;
	public GameObject CountDown;
	public GameObject ShopRoot;
	public GameObject BuyPackPopUp;
	public GameObject ReviveRoot;
	public GameObject LostAtGate;
	public GameObject GameOverRoot;

	/// <summary>
	/// True while the revive offer is open.
	/// </summary>
	[HideInInspector]
	public bool isRevive;

	/// <summary>
	/// The resume countdown's length in real seconds: play (Time.timeScale) goes on when it ends.
	/// </summary>
	public float CountDownTime = 3;
	float CountDownLeft;

	void Awake()
	{
		Instance = this;
	}

	void OnEnable()
	{
		MyEventDelegate.OnGameOver += ShowRevive;
	}

	void OnDisable()
	{
		MyEventDelegate.OnGameOver -= ShowRevive;
	}

	/// <summary>
	/// Resume, or a power-up bought in pause, shows CountDown with the game still paused; it runs on
	/// real time, then hides and lets play go on.
	/// </summary>
	void Update()
	{
		if (CountDown == null || !CountDown.activeSelf)
		{
			CountDownLeft = CountDownTime;
			return;
		}
		CountDownLeft -= Time.unscaledDeltaTime;
		if (CountDownLeft > 0)
			return;
		CountDown.SetActive(false);
		Time.timeScale = 1;
	}

	void ShowRevive()
	{
		isRevive = true;
		MyCharacterController2 runner = MyCharacterController2.Instacne;
		GameObject popUp = (runner != null && runner.isLostAtGate) ? LostAtGate : ReviveRoot;
		if (popUp != null)
			popUp.SetActive(true);
	}

	/// <summary>
	/// Stops the revive countdown, so the game over screen does not come while the player is busy
	/// (buying keys) or after a revive.
	/// </summary>
	public void StopReviveFunction()
	{
		if (Review.Instance != null)
			Review.Instance.StopProgress();
	}

	/// <summary>
	/// The end of the run: the revive offer closes and the game over screen shows.
	/// </summary>
	public void ShowGameOver()
	{
		isRevive = false;
		if (ReviveRoot != null)
			ReviveRoot.SetActive(false);
		if (LostAtGate != null)
			LostAtGate.SetActive(false);
		if (GameOverRoot != null)
			GameOverRoot.SetActive(true);
	}
}
