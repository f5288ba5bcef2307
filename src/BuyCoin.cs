/*
 * Asks the player to confirm a diamond or lives purchase, then logs an analytics event and starts
 * the in-app purchase. ButtonClick shows the confirmation dialog, and BuyCoins does the buying.
 */
using UnityEngine;

public class BuyCoin : MonoBehaviour
{
    public enumProductType ProductType;
    public ConformationDialog confomDialog;

    public void ButtonClick()
    {
        string mes=string.Empty;

        // A product type with no case here leaves the message empty, and the dialog is still
        // shown.
        switch(ProductType)
        {
            case enumProductType.C1:
                mes="Are you sure you want to Buy 8000 Diamonds";
                
                break;

            case enumProductType.C2:
                mes="Are you sure you want to Buy 20,000 Diamonds";
                

                break;


            case enumProductType.C3:
                mes="Are you sure you want to Buy 50,000 Diamonds";
                
                break;

            case enumProductType.C4:
                mes="Are you sure you want to Buy 200,000 Diamonds";
                

                break;

            case enumProductType.C5:
                mes="Are you sure you want to Buy 500,000 Diamonds";
                


                break;
                
            case enumProductType.C6:
                mes="Are you sure you want to Buy 1,000,000 Diamonds";
                
                break;


            case enumProductType.L1:
                mes="Are you sure you want to Buy 15 Lives";
                
                break;

            case enumProductType.L2:
                mes="Are you sure you want to Buy 40 Lives";
                
                break;


            case enumProductType.L3:
                mes="Are you sure you want to Buy 100 Lives";
                
                break;

            case enumProductType.L4:
                mes="Are you sure you want to Buy 300 Lives";
                

                break;


            case enumProductType.L5:
                mes="Are you sure you want to Buy 1000 Lives";
                
                break;

        }

        // Passes this object and the name BuyCoins along with the button texts, so renaming
        // BuyCoins means changing this string too.
        confomDialog.ShowMessage(mes, gameObject, "BuyCoins", "Yes", "No");
    }

    public void BuyCoins()
    {
        // The event name is BUY: followed by the enum name, for example BUY:C1, sent with a value
        // of 1.
        GA.API.Design.NewEvent("BUY:" + ProductType.ToString(), 1f);
        MyInAppManager.Instance.BuyProduct(ProductType);
    }
}
