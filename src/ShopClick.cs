/*
 * Holds a product type set in the Inspector; its Start, Update and OnClick do nothing.
 */
using UnityEngine;

public class ShopClick : MonoBehaviour {

    public enumProductType ProductType;

    void Start() {

    }

    void Update() {

    }

    void OnClick() {
    }
}
