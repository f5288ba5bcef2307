/*
 * Rebuilds the character list from P31Prefs on enable and after each buy or select. Each entry
 * shows Buy or Select by its purchase flag. The selected character's root is shown with its Select
 * button hidden.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CharacterSelectionMainMenue : MonoBehaviour {
    public GameObject BuyCoins;
    public List<clsCharacterPropertyes> CharacterProperies = new List<clsCharacterPropertyes>();
    void OnEnable()
    {
        CharacterSelection();
    }
    public void CharacterSelection()
    {
        foreach (clsCharacterPropertyes m in CharacterProperies)
        {
            m.SelectionRoot.SetActive(false);
            int intPruchased = P31Prefs.getInt("CharactrPurchased:" + m.CharacterID.ToString());
            // Character 0 counts as owned even without a stored flag.
            if (m.CharacterID == 0)
                intPruchased = 1;
            if (intPruchased == 1)
            {
                m.BuyButton.SetActive(false);
                m.SelectButton.SetActive(true);
            }
            else
            {
                m.BuyButton.SetActive(true);
                m.SelectButton.SetActive(false);
            }
        }
        int SelectedCharacter = P31Prefs.getInt("SelectedCharacter");

        // The stored SelectedCharacter must match some entry's CharacterID, or clsSelected is null
        // and the next line throws.
        clsCharacterPropertyes clsSelected = CharacterProperies.Find(m => m.CharacterID == SelectedCharacter);
        clsSelected.SelectionRoot.SetActive(true);
        clsSelected.SelectButton.SetActive(false);
    }
}
/// <summary>
/// Serializable lets Unity show and edit the list entries in the Inspector.
/// </summary>
[Serializable]
public class clsCharacterPropertyes
{
    public int CharacterID;
    public GameObject SelectionRoot;
    public GameObject BuyButton, SelectButton;
    public int Price=1000;
}
