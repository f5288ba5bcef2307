/*
 * Decides when a rating prompt is due. On first launch Start saves a tick timestamp under
 * RemiendMe, and it starts polling unless isRated is set. Update turns the elapsed time into
 * minutes and sets isReadyToShow after StartUpDelay for the first prompt, or after RemindMeLater
 * once the first has passed, then stops polling. The static RateNow, RemiendMeLater and
 * NeverRemiendMe methods raise static events that Start binds to this instance's handlers, which
 * open the app URL, restart the clock or set isRated.
 */
using UnityEngine;
using System;

public class RateUs : MonoBehaviour {

	public static RateUs Instance;
	public delegate void RateNowDelegate();
	public delegate void RemiendMeLaterDelegate();
	public delegate void NeverRemiendMeDelegate();

	public string AndroideAppUrl;
	public string IOSAppUrl;

	public bool isTestMode = false;

	public float StartUpDelay = 30f;
	public float RemindMeLater = 20f;

	void Start ()
	{
		Instance = this;

		onRateNow += RateNowHandeler;
		OnRemiendMeLater += this.RemiendMeLaterHandeler;
		OnNeverRemiendMe += this.NeverRemiendMeHandleter;

		if(isTestMode)
		{
			// Wiping these keys makes each test start behave like a first launch.
			PlayerPrefs.DeleteKey("isFirestRating");
			PlayerPrefs.DeleteKey("RemiendMe");
			PlayerPrefs.DeleteKey("isRated");

		}

		if( PlayerPrefs.GetInt("isFirestRating",0) == 0 &&  PlayerPrefs.GetString("RemiendMe","0") == "0")
		{
			string CurTime = DateTime.Now.Ticks.ToString();
			PlayerPrefs.SetString("RemiendMe",CurTime);

		}



		// Once the app is rated or declined, Update does nothing in any later session.
		if(PlayerPrefs.GetInt("isRated",0) == 1)
		{
			isCheckForRate = false;
		}
		else
		{
			isCheckForRate = true;
		}

	}

	public static event RateNowDelegate onRateNow;
	public void RateNowHandeler()
	{

		Application.OpenURL(AndroideAppUrl);

		PlayerPrefs.SetInt("isRated",1);
		

	}
	public static event RemiendMeLaterDelegate OnRemiendMeLater;
	public void RemiendMeLaterHandeler()
	{
		string CurTime = DateTime.Now.Ticks.ToString();
		PlayerPrefs.SetString("RemiendMe",CurTime);

		isCheckForRate = true;
		isReadyToShow = false;

	}
	public static event NeverRemiendMeDelegate OnNeverRemiendMe;
	public void NeverRemiendMeHandleter()
	{
		PlayerPrefs.SetInt("isRated",1);

	}

	private bool isCheckForRate = false;
	[HideInInspector]
	public bool isReadyToShow = false;


	void Update ()
	{
		if(isCheckForRate)
		{
			

			string RemiendTime = PlayerPrefs.GetString("RemiendMe","0");

			// RemiendMe holds DateTime.Now.Ticks as text; with StartUpDelay 30, the first prompt
			// comes once more than 30 minutes have passed.
			long startDate = Convert.ToInt64(RemiendTime);
			long actualDate = DateTime.Now.Ticks;

			long Remnis = actualDate - startDate;

			TimeSpan ts = new TimeSpan(Remnis);


			if(PlayerPrefs.GetInt("isFirestRating",0) == 0)
			{


				if( StartUpDelay < ts.TotalMinutes)
				{
					isCheckForRate = false;
					isReadyToShow= true;
					// Marked here, so after a restart with no answer the RemindMeLater wait
					// applies, counted from the last saved time.
					PlayerPrefs.SetInt("isFirestRating",1);

				}
			}
			else
			{
				if( RemindMeLater <  ts.TotalMinutes)
				{
					isCheckForRate = false;
					isReadyToShow= true;

				}
			}
		}
	}

	public static void RateNow ()
	{
		if(onRateNow != null)
		{
			onRateNow();
		}
	}
	
	public static void RemiendMeLater ()
	{
		if(OnRemiendMeLater != null)
		{
			OnRemiendMeLater();
		}
	}
	
	public static void NeverRemiendMe ()
	{
		if(OnNeverRemiendMe != null)
		{
			OnNeverRemiendMe();
		}
	}

	// Handlers bound in Start leave with this instance, so a later scene's RateUs is the only one answering.
	void OnDestroy ()
	{
		onRateNow -= RateNowHandeler;
		OnRemiendMeLater -= this.RemiendMeLaterHandeler;
		OnNeverRemiendMe -= this.NeverRemiendMeHandleter;
	}
}
