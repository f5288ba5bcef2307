/*
 * Drives one shop upgrade row for the item named by ItemType. It shows the current level as one of
 * five progress objects plus the price of the next level, and buys that level after a
 * confirmation. LevelNo holds the level read from ShopData and is refreshed on enable and after
 * each purchase-complete event. RequiredCoin and BuyUpgrads rely on LoadProgress having run.
 * BuyClick either offers to open the coin container when coins are short or has the dialog call
 * BuyUpgrads by name.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Globalization;
public class CanvasUpgrades : MonoBehaviour {
    public enumCoinBuyItems ItemType;
    /// <summary>
    /// PriceL1 through PriceL4 are the costs of going from level 0 to 1, 1 to 2, 2 to 3 and 3 to 4.
    /// </summary>
    public int PriceL1 =3000;
    public int PriceL2 = 3000;
     public int PriceL3 = 8000;
     public int PriceL4 = 15000;
    public GameObject ProgressLevel0, ProgressLevel1, ProgressLevel2, ProgressLevel3, ProgressLevel4,BuyButton;

    public Text Price;
    public int LevelNo;
    public GameObject CoinCantiner,MyParent;
    public ConformationDialog confomDialog;
   
    void OnDisable()
    {
        ShopData.OnPurchaseComplete -= HandleOnPurchaseComplete;
    }
    void OnEnable()
    {
        ShopData.OnPurchaseComplete += HandleOnPurchaseComplete;
        LoadProgress();
    }

    void HandleOnPurchaseComplete (enumProductType ProductType)
    {
        LoadProgress();
    }
    public void BuyCoins()
    {
        CoinCantiner.SetActive(true);
    }
    public void BuyUpgrads()
    {
        // The price is captured first, for the level this row currently shows.
        int Coins = RequiredCoin();
        switch (ItemType)
        {
            case enumCoinBuyItems.VanishGun:
                // ShopData gets the target level LevelNo+1, and GA events carry that target, but
                // MyFlurry gets the current LevelNo. At level 1, GA receives ":2" and MyFlurry
                // receives "1".
                ShopData.Instance.BuyVanishGun(LevelNo + 1);
                GA.API.Design.NewEvent("Upgrade_Vanish_Gun:" + (LevelNo + 1).ToString(), 1);
				MyFlurry.Instance.LogEvent("Upgrade_Vanish_Gun",LevelNo.ToString());
                break;
            case enumCoinBuyItems.Shield:
                ShopData.Instance.BuyShield(LevelNo + 1);
                GA.API.Design.NewEvent("Upgrade_Vanish_Shield:" + (LevelNo + 1).ToString(), 1);
				MyFlurry.Instance.LogEvent("Upgrade_Vanish_Shield",LevelNo.ToString());
                break;
            case enumCoinBuyItems.Magnet:
                ShopData.Instance.BuyMagnet(LevelNo + 1);
                GA.API.Design.NewEvent("Upgrade_Vanish_Magnet:" + (LevelNo + 1).ToString(), 1);
				MyFlurry.Instance.LogEvent("Upgrade_Vanish_Magnet",LevelNo.ToString());
                break;
            case enumCoinBuyItems.Bolt:
                ShopData.Instance.BuyBolt(LevelNo + 1);
                GA.API.Design.NewEvent("Upgrade_Vanish_Bolt:" + (LevelNo + 1).ToString(), 1);
				MyFlurry.Instance.LogEvent("Upgrade_Vanish_Bolt",LevelNo.ToString());
                break;
        }
        // Coins are charged after the switch for every ItemType.
        ShopData.Instance.UseCoin(Coins);
    }
    public void BuyClick()
    {
        int Coins = RequiredCoin();
        // The check is strict less-than, so holding exactly the price lets the purchase proceed.
        if(ShopData.NumberOfCoins<Coins)
        {
            // BuyCoins is passed by name for the Yes choice; it opens CoinCantiner.
            confomDialog.ShowMessage("You don’t have enough Diamonds. Buy Diamonds now?", gameObject, "BuyCoins","Yes","No");
            return;
        }        
        string msg = string.Empty;
        switch (ItemType)
        {
            case enumCoinBuyItems.VanishGun:
                msg = "Upgrade the Vanish Gun";
                break;
            case enumCoinBuyItems.Magnet:
                msg = "Upgrade the Sweeper";
              break;
            case enumCoinBuyItems.Shield:
                msg = "Upgrade the Shield";
              break;
            case enumCoinBuyItems.Bolt:
                msg = "Upgrade Bolt";
              break;
        }
        confomDialog.ShowMessage(msg, gameObject, "BuyUpgrads","Yes","No");
    }
    int RequiredCoin()
    {
        if (LevelNo == 0)
            return PriceL1;
        else if (LevelNo == 1)
            return PriceL2;
        else if (LevelNo == 2)
            return PriceL3;
        else if (LevelNo == 3)
            return PriceL4;
        // Level 4 or any other value yields a price of 0.
        return 0;
    }
    public void LoadProgress()
    {
        switch (ItemType)
        {
            case enumCoinBuyItems.VanishGun:
                UpdateProgress(ShopData.VanishTimeLevelIndex);
                break;
            case enumCoinBuyItems.Shield:
                UpdateProgress(ShopData.ShieldUpLevel);
                break;
            case enumCoinBuyItems.Magnet:
                UpdateProgress(ShopData.MegnetLevel);
                break;
            case enumCoinBuyItems.Bolt:
                UpdateProgress(ShopData.BoltLevel);
                break;
        }
    }
    private void UpdateProgress(int v)
    {
        LevelNo = v;
            // All five markers are hidden first, so exactly one shows for levels 0 to 4 and none
            // for any other value.
            ProgressLevel0.SetActive(false);
            ProgressLevel1.SetActive(false);
            ProgressLevel2.SetActive(false);
            ProgressLevel3.SetActive(false);
            ProgressLevel4.SetActive(false);
        if (v == 0)
        {
            ProgressLevel0.SetActive(true);
            // Price shows the cost of the next level; at level 2 it shows PriceL3, 8,000 by
            // default.
            Price.text = PriceL1.ToString("N0",CultureInfo.InvariantCulture);
        }
        else if (v == 1)
        {
            ProgressLevel1.SetActive(true);
            Price.text = PriceL2.ToString("N0", CultureInfo.InvariantCulture);
        }
        else if (v == 2)
        {
            ProgressLevel2.SetActive(true);
            Price.text = PriceL3.ToString("N0", CultureInfo.InvariantCulture);
        }
        else if (v == 3)
        {
            ProgressLevel3.SetActive(true);
            Price.text = PriceL4.ToString("N0", CultureInfo.InvariantCulture);
        }
        else if (v == 4)
        {
            ProgressLevel4.SetActive(true);
            // At level 4 the buy button is hidden and the Price text is left as it was.
            BuyButton.SetActive(false);
        }
        
    }
}
