using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// Keeps which key check the level uses (0 drops the key and coins at the end of a run) and drops the coins.
    /// </summary>
    public class KeyCoinController : MonoBehaviour
    {
        public int KeyCheckIndex = 0;
        /// <summary>
        /// The coins that fall with the key, kept inactive until the drop.
        /// </summary>
        public GameObject DropCoins;

        public void ActivateDropKeyAndCoints()
        {
            DropCoins.SetActive(true);
        }
    }
}
