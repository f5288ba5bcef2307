/*
 * Keeps the player's currency, consumables and upgrade levels in static fields backed by P31Prefs.
 * The first instance becomes a persistent singleton and loads the values in Start; any later
 * instance destroys itself. Each Buy or Use method changes one value and writes it straight back
 * under its own prefs key. Buy methods and UseCoin then raise OnPurchaseComplete with the given
 * product type or none, while UseKey and UseHeadStart raise nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopData : MonoBehaviour {
    public static ShopData Instance;
    public List<clsCoinBuyData> CoinBuyData = new List<clsCoinBuyData>();
    public List<clsCharacter> Characters = new List<clsCharacter>();
    /// <summary>
    /// Static, so any script reads these through the class; they stay at 0 until Start has loaded
    /// them.
    /// </summary>
    public static int Keys;
    public static int HeadStart;
    public static int PowerUpLevel;
    public static int MegnetLevel;
    public static int ScoreMultiplayer;
    public static int ScoreMultiplayerStay;
    public static int NumberOfCoins;
    public static int CurrentCharacterIndex;

    public static int ShieldUpLevel;
    public static int GameTimeLevelIndex;
    public static int VanishTimeLevelIndex;
    public static int FlyUpLevel;
    public static int BoltLevel;


    public delegate void PurchaseTransactionCompleteDelegate(enumProductType ProductType);

    public static event PurchaseTransactionCompleteDelegate OnPurchaseComplete;

    void Start()
    {
        // A later instance is destroyed and returns before reading prefs, so live static values
        // are not reloaded.
        if (Instance == null) {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
        }
        else if (Instance != this) {
            Destroy(this.gameObject);
            return;
        }


        // Saved data is read under these exact key strings, so changing a key string loses the
        // stored value.
        Keys = P31Prefs.getInt("RevieKey");
        int isFirstKey = P31Prefs.getInt("KeyFirst");
        // One-time grant: while KeyFirst reads 0, the flag is set and 5 keys are added and saved.
        // For example, 0 stored keys become 5, and the next start skips this because the flag
        // reads 1.
        if (isFirstKey == 0)
        {
            P31Prefs.setInt("KeyFirst", 1);
            Keys += 5;
            P31Prefs.setInt("RevieKey", Keys);
        }
        HeadStart = P31Prefs.getInt("HeadStart");
        PowerUpLevel = P31Prefs.getInt("PowerUpLevel");
        MegnetLevel = P31Prefs.getInt("MagnetLevel");
        ScoreMultiplayerStay = P31Prefs.getInt("ScoreMultiplayerStay");
        ScoreMultiplayer = P31Prefs.getInt("ScoreMultiplayer");
        NumberOfCoins = P31Prefs.getInt("NumberOfCoins");
        CurrentCharacterIndex = P31Prefs.getInt("CurrentCharacterIndex");
        GameTimeLevelIndex = P31Prefs.getInt("GameTimeLevelIndex");
        VanishTimeLevelIndex = P31Prefs.getInt("VanishTimeLevelIndex");
        ShieldUpLevel = P31Prefs.getInt("ShieldUpLevel");
        FlyUpLevel = P31Prefs.getInt("FlyUpLevel");
        BoltLevel = P31Prefs.getInt("BoltLevel");
    }

    /// <summary>
    /// Adds to the key count rather than replacing it, saves, then notifies listeners with the
    /// caller's product type.
    /// </summary>
    public void BuyKey(int NoOfKey, enumProductType ProductType) {
        Keys += NoOfKey;
        P31Prefs.setInt("RevieKey", Keys);
        if (OnPurchaseComplete != null) {
            OnPurchaseComplete(ProductType);
        }
    }

    /// <summary>
    /// Level purchases overwrite the stored level with LevelNo instead of adding, so passing a
    /// lower number lowers the level.
    /// </summary>
    public void BuyPOwerUpLevel(int LevelNo)
    {
        PowerUpLevel = LevelNo;
        P31Prefs.setInt("PowerUpLevel", LevelNo);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    public void BuyMagnet(int LevelNo)
    {
        MegnetLevel = LevelNo;
        P31Prefs.setInt("MagnetLevel", LevelNo);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    /// <summary>
    /// Head starts accumulate like keys and coins; for example, 2 held plus 3 bought saves 5.
    /// </summary>
    public void BuyHeadStart(int NoOfHeadStart) {
        HeadStart += NoOfHeadStart;
        P31Prefs.setInt("HeadStart", HeadStart);
        if (OnPurchaseComplete != null) {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    public void BuyScoreMultiplayerStay(int LevelNo)
    {
        ScoreMultiplayerStay = LevelNo;
        P31Prefs.setInt("ScoreMultiplayerStay", ScoreMultiplayerStay);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }
    public void BuyScoreMultiplayer(int LevelNo)
    {
        ScoreMultiplayer = LevelNo;
        P31Prefs.setInt("ScoreMultiplayer", LevelNo);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }
    public void BuyGameTimeLevel(int LevelNo)
    {
        GameTimeLevelIndex = LevelNo;
        P31Prefs.setInt("GameTimeLevelIndex", GameTimeLevelIndex);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }

    }

    public void BuyVanishGun(int LevelNo)
    {
        VanishTimeLevelIndex = LevelNo;
        P31Prefs.setInt("VanishTimeLevelIndex", VanishTimeLevelIndex);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    public void BuyShield(int LevelNo)
    {
        ShieldUpLevel = LevelNo;
        P31Prefs.setInt("ShieldUpLevel", ShieldUpLevel);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    public void BuyBolt(int LevelNo)
    {
        BoltLevel = LevelNo;
        P31Prefs.setInt("BoltLevel", BoltLevel);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }


    public void BuyFlyLevel(int LevelNo)
    {
        FlyUpLevel = LevelNo;
        P31Prefs.setInt("FlyUpLevel", FlyUpLevel);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }

    /// <summary>
    /// Ring calls this with none when a ring is collected, so listeners are notified of pickups as
    /// well.
    /// </summary>
    public void BuyCoins(int _NumberOfCoins, enumProductType ProType) {
        NumberOfCoins += _NumberOfCoins;
        P31Prefs.setInt("NumberOfCoins", NumberOfCoins);
        if (OnPurchaseComplete != null) {
            OnPurchaseComplete(ProType);
        }
    }

    /// <summary>
    /// No floor is applied here; spending 30 from 20 saves -10.
    /// </summary>
    public void UseCoin(int Coins)
    {
        NumberOfCoins -= Coins;
        P31Prefs.setInt("NumberOfCoins", NumberOfCoins);
        if (OnPurchaseComplete != null)
        {
            OnPurchaseComplete(enumProductType.none);
        }
    }
    /// <summary>
    /// Removes one key, clamping at 0, and saves without raising the event.
    /// </summary>
    public void UseKey() {
        Keys--;
        if (Keys < 0) {
            Keys = 0;
        }
        P31Prefs.setInt("RevieKey", Keys);

    }

    /// <summary>
    /// For example, 3 held minus 5 saves 0.
    /// </summary>
    public void UseKey(int key)
    {
        Keys -= key;
        if (Keys < 0)
        {
            Keys = 0;
        }
        P31Prefs.setInt("RevieKey", Keys);

    }

    /// <summary>
    /// Removes one head start, never going below 0, and saves without raising the event.
    /// </summary>
    public void UseHeadStart() {
        HeadStart--;
        if (HeadStart < 0) {
            HeadStart = 0;
        }
        P31Prefs.setInt("HeadStart", HeadStart);

    }
}

[System.Serializable]
public class clsCoinBuyData
{
    /// <summary>
    /// Groups the coin-cost steps for one item type.
    /// </summary>
    public enumCoinBuyItems enumItemType;
    public List<clsCoinBuyDetails> CoinDetails = new List<clsCoinBuyDetails>();
}

[System.Serializable]
public class clsCoinBuyDetails
{
    public int Coins;
    /// <summary>
    /// Each entry pairs a coin cost with a level, defaulting to level 1.
    /// </summary>
    public int LevelNo = 1;
}

[System.Serializable]
public class clsCharacter
{
    public string CharacterName;
    public GameObject Char;
    public int Coins;
    public Vector3 Scale;
    public Vector3 OffSet;
}
