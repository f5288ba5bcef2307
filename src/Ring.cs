/*
 * Awards coins once per ring. When an object tagged Player enters this trigger, it credits
 * ShopData, clones the "CoinReceived" label under the same parent to show the amount, and destroys
 * that clone after five seconds.
 */
using UnityEngine;
using System.Collections;

public class Ring : MonoBehaviour {
    /// <summary>
    /// Latches on the first award, or when a linked RingSub trigger is entered first; while it is
    /// true, entries are ignored.
    /// </summary>
    [HideInInspector]
    public bool isNotActive;
    public clsAudio Clip;
    public int coins=20;

    void OnTriggerEnter(Collider other) {
        if (isNotActive) {
            return;
        }
        if (other.tag == "Player") {
            isNotActive = true;
            ShopData.Instance.BuyCoins(coins, enumProductType.none);
            GameObject go = ReferenceObject.Instance.referenceObjects.Find(m => m.name == "CoinReceived");
            GameObject goIntantiate = Instantiate(go, go.transform.position, go.transform.rotation) as GameObject;
            goIntantiate.transform.parent = go.transform.parent;
            goIntantiate.SetActive(true);
            goIntantiate.GetComponent<UnityEngine.UI.Text>().text = "+" + coins.ToString() + " Diamonds";
            StartCoroutine(DestroyeObject(goIntantiate));
        }
    }

    IEnumerator DestroyeObject(GameObject g) {
        yield return new WaitForSeconds(5);
        Destroy(g);
    }
}
