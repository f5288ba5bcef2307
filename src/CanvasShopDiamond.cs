/*
 * Shows the current coin and key counts when the diamond shop opens and plays a pop-up sound.
 * While enabled, it refreshes the counts whenever ShopData reports a completed purchase.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
public class CanvasShopDiamond : MonoBehaviour {
    public Text Coins;
    public Text Healths;
    public clsAudio PopUpSound;
    void OnEnable()
    {
        Coins.text = ShopData.NumberOfCoins.ToString("N0", CultureInfo.InvariantCulture);
        Healths.text = ShopData.Keys.ToString("N0",CultureInfo.InvariantCulture);
		AudioManager.PlaySoundFx(PopUpSound);
        ShopData.OnPurchaseComplete += HandleOnPurchaseComplete;
    }

    void OnDisable()
    {
        ShopData.OnPurchaseComplete -= HandleOnPurchaseComplete;
        // Closing the shop also sets Time.timeScale back to 1.
        Time.timeScale = 1;
    }

    void HandleOnPurchaseComplete (enumProductType ProductType)
    {
        Coins.text = ShopData.NumberOfCoins.ToString("N0", CultureInfo.InvariantCulture);
        Healths.text = ShopData.Keys.ToString("N0", CultureInfo.InvariantCulture);
       
    }
}
