/*
 * Caps the frame rate at 60 and sets the static isShowAds flag. PC builds always turn it off;
 * other builds read the saved AdStatus, which defaults to 1 (show ads).
 */
using UnityEngine;

public class AdManager : MonoBehaviour {

	public bool isPCVerstion = false;
	public static bool isShowAds = true;

	void Awake()
	{
		Application.targetFrameRate = 60;
		if(isPCVerstion == true)
		{
			isShowAds = false;
			return;
		}
		int ad = PlayerPrefs.GetInt("AdStatus",1);
		if(ad== 1)
		{
			isShowAds = true;
		}
		else
		{
			isShowAds = false;
		}

	}
}
