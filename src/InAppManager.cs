/*
 * Routes in-app purchases by item name. BuyItem looks up the item's Android product ID in
 * InAppItem and passes it to GameBillingManagerExample. If billing is not ready, BuyItem starts
 * billing first and repeats the purchase once the static InitFinish raises onInAppInitFinish.
 * Results arrive through the static PurchaseResult, which raises onInAppPurchase; the handler maps
 * the store ID back to an item name for ProcessInAppPurchase. The handlers are attached in
 * OnEnable and removed in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;
public class InAppManager : MonoBehaviour {
	
	public List<clsInAppItems> InAppItem = new List<clsInAppItems>();

	public delegate void InAppPurchaseDelegate(bool isIOS,string Item);
	public static event InAppPurchaseDelegate onInAppPurchase;
	public delegate void InAppInitFinishDelegate();
	public static event InAppInitFinishDelegate onInAppInitFinish;

	public static InAppManager Instance;

	bool isPurchseInProgress = false;
	string temItemName;

	// Use this for initialization
	void OnEnable()
	{
		onInAppPurchase += HandleonInAppPurchase;
		onInAppInitFinish += HandleonInAppInitFinish;
	}

	void HandleonInAppInitFinish()
	{
		if(isPurchseInProgress)
		{
			isPurchseInProgress = false;
			BuyItem(temItemName);
		}
	}
	
	void Start () {

		Instance = this;
	}
	
	public void BuyItem(string ItemName)
	{
		if(GameBillingManagerExample.isInited == false)
		{
			// The requested name is kept so HandleonInAppInitFinish can repeat the purchase. A
			// second call before init finishes overwrites it, so only the latest request is
			// retried.
			isPurchseInProgress = true;
			temItemName = ItemName;
			GameBillingManagerExample.init(InAppItem);
			return;
		}

		// Find returns null when no entry has this name, and reading AndroideSUK on that null
		// throws a NullReferenceException.
		string ItemSuk = InAppItem.Find((clsInAppItems m)=> m.itenName == ItemName).AndroideSUK;
		GameBillingManagerExample.purchase(ItemSuk);
	}


	void HandleonInAppPurchase(bool isIOS,string Item)
	{
		string itenName = "";
		if(isIOS)
		{
			 itenName = InAppItem.Find((clsInAppItems m)=> m.IOSSUK == Item).itenName;
		}
		else
		{
			 itenName = InAppItem.Find((clsInAppItems m)=> m.AndroideSUK == Item).itenName;
		}

		ProcessInAppPurchase(itenName);
	}
	
	
	
	
	public static void PurchaseResult(bool isIOS,string Item)
	{
		if(onInAppPurchase != null)
		{
			onInAppPurchase(isIOS,Item);
		}
	}
	
	public static void InitFinish()
	{
		if(onInAppInitFinish != null)
		{
			onInAppInitFinish();
		}
	}
	
	
	public void ProcessInAppPurchase(string Item)
	{
		// Only "ad_free" has an effect. It saves AdStatus 0, which AdManager reads in Awake, so
		// ads stop after the app restarts.
		if(Item == "ad_free")
		{
			PlayerPrefs.SetInt("AdStatus",0);


			AndroidNative.showMessage("Ad Free","This App is now Add Free, Restart this App");
			
		}
	}

	void OnDisable()
	{
		onInAppPurchase -= HandleonInAppPurchase;
		onInAppInitFinish -= HandleonInAppInitFinish;
	}
	
}
[System.Serializable]
public class clsInAppItems{
	
	public string itenName;
	public string AndroideSUK;
	public string IOSSUK;
	
}
