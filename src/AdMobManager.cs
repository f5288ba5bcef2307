using UnityEngine;
using System.Collections;

public class AdMobManager : MonoBehaviour {
	public static AdMobManager Instance=null;

	public string AndroidAdID;
	public string IOSAdID;
	public string AndroideInID;
	public string IOSInID;
	public TextAnchor Postion;
	public GADBannerSize BannerSize;
	GoogleMobileAdBanner banner1;

	[HideInInspector]
	public bool IsInterstisialsAdReady = false;

	public static bool isStarted = false;

	void Awake()
	{
		if(isStarted)
		{
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad(gameObject);
		Instance = this;
		isStarted = true;

		if(AdManager.isShowAds == false)
			return;

		GoogleMobileAd.Init (AndroidAdID,IOSAdID);
#if UNITY_IPHONE
		GoogleMobileAd.ChangeInterstisialsUnitID(IOSInID);
#else
		GoogleMobileAd.ChangeInterstisialsUnitID(AndroideInID);
#endif
		GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_loaded",OnInterstisialsLoaded);
		GoogleMobileAd.controller.addEventListener ("on_interstitial_ad_opened",OnInterstisialsOpen);
		StartInterstitial();
		LoadInterstitial();
	}



	// Use this for initialization
	void Start () {

	}
	
	public void ShowAd()
	{
		if(AdManager.isShowAds == false)
			return;
		
		if(banner1 == null)
			banner1 = GoogleMobileAd.CreateAdBanner(Postion,BannerSize);
		banner1.Show ();
	}
	
	public void HideAd()
	{
		if(banner1 != null)
			banner1.Hide();
	}

	public void StartInterstitial ()
	{
		GoogleMobileAd.StartInterstitialAd ();

	}
	
	public void LoadInterstitial ()
	{
		GoogleMobileAd.LoadInterstitialAd ();

	}
	
	public void ShowInterstitial ()
	{
		if(AdManager.isShowAds == false)
			return;
		
		if (IsInterstisialsAdReady) {
			GoogleMobileAd.ShowInterstitialAd ();	
		}
		StartCoroutine(LoadAnotherInterstitial());

	}
	
	
	
	void OnInterstisialsLoaded () {
		IsInterstisialsAdReady = true;
	}
	void OnInterstisialsOpen () {
		IsInterstisialsAdReady = false;
	}
	
	IEnumerator LoadAnotherInterstitial() 
	{
		yield return new WaitForSeconds(0.5f);
		LoadInterstitial();
	}

}
