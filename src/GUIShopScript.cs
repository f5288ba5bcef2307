/*
 * Draws an immediate-mode shop panel that shows the key and head-start counts read from ShopData.
 * Each purchase button passes a product type to MyInAppManager.Instance.BuyProduct. The three
 * upgrade buttons appear only while their ShopData level is at most 4. A reset button writes zeros
 * to several PlayerPrefs entries.
 */
using UnityEngine;

	
public class GUIShopScript : MonoBehaviour
{

void OnGUI()
	{
		GUILayout.BeginVertical();
		GUILayout.Label("Sample Shop Function");

		GUILayout.Label("Total Key in Hand : " +ShopData.Keys.ToString());
		GUILayout.Label("Total Head Start In Hand :" + ShopData.HeadStart.ToString());
		
		// GUILayout.Button returns true only for the click event of a pass, so each press calls
		// BuyProduct once.
		if (GUILayout.Button("Buy 3 Key 0.99$"))
		{
			MyInAppManager.Instance.BuyProduct(enumProductType.ThreeKeys);
		}
		if (GUILayout.Button("Buy 10 Key 1.99$"))
		{
			MyInAppManager.Instance.BuyProduct(enumProductType.TenKeys);
		}
		if (GUILayout.Button("Buy 20 Key 2.99$"))
		{
			MyInAppManager.Instance.BuyProduct(enumProductType.TwentyKeys);
		}


		if (GUILayout.Button("Buy 10 500M HeadStart"))
		{
			MyInAppManager.Instance.BuyProduct(enumProductType.TenHeadStart);
		}
		
		
		
		// Shown for levels 0 to 4, and the label offers the next level, so level 4 shows "Level-5"
		// and level 5 hides the button.
		if (ShopData.PowerUpLevel <= 4)
		{
			if (GUILayout.Button("Buy Powerup Level-" + (ShopData.PowerUpLevel+1).ToString()+ "   0.99$"))
			{
				MyInAppManager.Instance.BuyProduct(enumProductType.PowerLevel);
			}
		}
		
		if (ShopData.MegnetLevel <= 4)
		{
			if (GUILayout.Button("Buy Megnet Level-" + (ShopData.MegnetLevel + 1).ToString() + "   0.99$"))
			{
				MyInAppManager.Instance.BuyProduct(enumProductType.MagnetLevel);
			}
		}
		
		if (ShopData.ScoreMultiplayer <= 4)
		{
			if (GUILayout.Button("Buy Score Multiplayer Level-" + (ShopData.ScoreMultiplayer + 1).ToString() + "  0.99$"))
			{
				MyInAppManager.Instance.BuyProduct(enumProductType.MultiplayerStayLevel);
			}
		}
		
		
		
		// Only sets the named PlayerPrefs entries to zero; nothing here changes ShopData itself.
		if (GUILayout.Button("Rest All Data"))
		{
			PlayerPrefs.SetInt("RevieKey", 0);
			PlayerPrefs.SetInt("PowerUpLevel",0);
			PlayerPrefs.SetInt("MagnetLevel",0);
			PlayerPrefs.SetInt("HeadStart",0);
			PlayerPrefs.SetInt("ScoreMultiplayer", 0);
			PlayerPrefs.SetInt("RevieKey",0);
			PlayerPrefs.SetInt("HeadStart",0);
		}
		GUILayout.EndVertical();
	}
}
