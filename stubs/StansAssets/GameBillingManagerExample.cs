// Stands in for the native plugin's billing glue (the store's in-app purchases, Google Play billing
// on Android). The store here charges no one: no purchase is paid (and nothing is answered) unless a
// test's own call has set PayPurchases; a paid answer goes to the listeners of ON_PRODUCT_PURCHASED and,
// for the items given to init, to InAppManager.
using System.Collections.Generic;

public class GameBillingManagerExample : Singletone<GameBillingManagerExample>
{
	public const string ON_PRODUCT_PURCHASED = "on_product_purchased";

	// Set only by a test's own call; while false no purchase is paid.
	public bool PayPurchases = false;

	private bool inited = false;
	private List<clsInAppItems> items = new List<clsInAppItems>();

	public static bool isInited
	{
		get { return instance.inited; }
	}

	public static void init(List<clsInAppItems> InAppItems)
	{
		instance.items.AddRange(InAppItems);
		instance.inited = true;
		InAppManager.InitFinish();
	}

	public static void purchase(string SKU)
	{
		if (!instance.PayPurchases)
			return;
		instance.dispatch(ON_PRODUCT_PURCHASED, SKU);
		if (instance.items.Exists(m => m.AndroideSUK == SKU))
			InAppManager.PurchaseResult(false, SKU);
	}
}
