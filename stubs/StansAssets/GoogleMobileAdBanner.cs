// Stands in for the Google Mobile Ads (AdMob) plugin: a banner made by GoogleMobileAd.CreateAdBanner, shown or hidden.
using UnityEngine;

public class GoogleMobileAdBanner
{
	public string UnitID;
	public TextAnchor anchor;
	public bool IsOnScreen = false;

	public GoogleMobileAdBanner(string unitID, TextAnchor anchor)
	{
		UnitID = unitID;
		this.anchor = anchor;
	}

	public void Show()
	{
		IsOnScreen = true;
	}

	public void Hide()
	{
		IsOnScreen = false;
	}
}
