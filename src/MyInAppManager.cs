/*
 * Keeps one instance across scene loads and, while enabled, listens for the billing manager's
 * purchase event. BuyProduct only starts a purchase. The grant happens later in
 * OnProductPurchased, which parses the event's data back into an enumProductType and maps it to a
 * ShopData call. Coin and key packs pass the product along with a fixed amount. The three level
 * products grant one level above the value ShopData holds in its static fields at the time of the
 * event.
 */
using UnityEngine;

/// <summary>
/// Sells the shop's products through the store: BuyProduct sends the product's name to the store
/// as its SKU, and only a paid answer grants the product through ShopData, in the amounts the shop
/// buttons state.
/// </summary>
public class MyInAppManager : MonoBehaviour {
    public static MyInAppManager Instance;

    void Awake() {
        // Keeps the first instance, and a later copy, such as one placed again in a reloaded
        // scene, destroys its whole GameObject.
        if (Instance != null && Instance != this) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    void OnEnable() {
        GameBillingManagerExample.instance.addEventListener(GameBillingManagerExample.ON_PRODUCT_PURCHASED, OnProductPurchased);
    }

    void OnDisable() {
        // Skips unregistering once the billing manager reports itself destroyed, so its instance
        // is not touched after that point.
        if (!GameBillingManagerExample.IsDestroyed)
            GameBillingManagerExample.instance.removeEventListener(GameBillingManagerExample.ON_PRODUCT_PURCHASED, OnProductPurchased);
    }

    public void BuyProduct(enumProductType ProductType) {
        GameBillingManagerExample.purchase(ProductType.ToString());
    }

    void OnProductPurchased(CEvent e) {
        enumProductType p;
        // Null data gives false and grants nothing. Enum.TryParse also accepts numeric text such
        // as "3", parsed as the underlying value, and not only member names.
        if (!System.Enum.TryParse((string)e.data, out p))
            return;
        ShopData shop = ShopData.Instance;
        switch (p) {
            case enumProductType.C1: shop.BuyCoins(8000, p); break;
            case enumProductType.C2: shop.BuyCoins(20000, p); break;
            case enumProductType.C3: shop.BuyCoins(50000, p); break;
            case enumProductType.C4: shop.BuyCoins(200000, p); break;
            case enumProductType.C5: shop.BuyCoins(500000, p); break;
            case enumProductType.C6: shop.BuyCoins(1000000, p); break;
            case enumProductType.L1: shop.BuyKey(15, p); break;
            case enumProductType.L2: shop.BuyKey(40, p); break;
            case enumProductType.L3: shop.BuyKey(100, p); break;
            case enumProductType.L4: shop.BuyKey(300, p); break;
            case enumProductType.L5: shop.BuyKey(1000, p); break;
            case enumProductType.ThreeKeys: shop.BuyKey(3, p); break;
            case enumProductType.TenKeys: shop.BuyKey(10, p); break;
            case enumProductType.TwentyKeys: shop.BuyKey(20, p); break;
            case enumProductType.TenHeadStart: shop.BuyHeadStart(10); break;
            // Level products grant the stored level plus one. For example, with PowerUpLevel at 2,
            // BuyPOwerUpLevel receives 3. Two purchase events that arrive before the level is
            // saved would both ask for the same level.
            case enumProductType.PowerLevel: shop.BuyPOwerUpLevel(ShopData.PowerUpLevel + 1); break;
            case enumProductType.MagnetLevel: shop.BuyMagnet(ShopData.MegnetLevel + 1); break;
            case enumProductType.MultiplayerStayLevel: shop.BuyScoreMultiplayer(ShopData.ScoreMultiplayer + 1); break;
        }
    }
}
