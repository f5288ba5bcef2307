// Stands in for the Google Mobile Ads (AdMob) plugin: a banner made by GoogleMobileAd.CreateAdBanner, shown or hidden.
using UnityEngine;

public class GoogleMobileAdBanner
{
	public string UnitID;
	public TextAnchor anchor;
	public GADBannerSize size;
	public bool IsOnScreen = false;

	public GoogleMobileAdBanner(string unitID, TextAnchor anchor, GADBannerSize size)
	{
		UnitID = unitID;
		this.anchor = anchor;
		this.size = size;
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
