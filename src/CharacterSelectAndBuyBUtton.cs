/*
 * Handles one character's buttons. Buying spends Price coins, marks the character purchased and
 * selected in P31Prefs, then refreshes the selection menu; too few coins opens the coin-buy panel
 * instead. Selecting only stores the ID and refreshes.
 */
using UnityEngine;

public class CharacterSelectAndBuyBUtton : MonoBehaviour {
    public int CharacterID;
    public int Price;
    public CharacterSelectionMainMenue CharacterSelectionMain;
	public bool isBuyButton =true;
    public void BuyButton()
    {
        if (Price <= ShopData.NumberOfCoins)
        {
            ShopData.Instance.UseCoin(Price);
            // This key must match the one CharacterSelectionMainMenue reads to decide ownership.
            P31Prefs.setInt("CharactrPurchased:" + CharacterID.ToString(), 1);
            P31Prefs.setInt("SelectedCharacter", CharacterID);
            CharacterSelectionMain.CharacterSelection();
            
        }
        else
        {
            CharacterSelectionMain.BuyCoins.SetActive(true);
            CharacterSelectionMain.gameObject.SetActive(true);
        }
    }
    public void SelectButton()
    {
        
            P31Prefs.setInt("SelectedCharacter", CharacterID);
            CharacterSelectionMain.CharacterSelection();
        
    }
}
