/*
 * Editor menu command that deletes the saved total-score and high-score PlayerPrefs entries.
 */
using UnityEngine;
using UnityEditor;
public class KeyAndScoreControls
{
    [MenuItem("Edit/Delete Key And Score")]
    static void DeleteKeyScroe()
    {
        PlayerPrefs.DeleteKey(HexaBeatz.Constents.KeyTotalScore);
        PlayerPrefs.DeleteKey(HexaBeatz.Constents.KeyHighScore);
    }
}
