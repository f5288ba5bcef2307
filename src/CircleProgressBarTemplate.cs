/*
 * Swaps the sprite shown by the assigned UI Image.
 */
using UnityEngine;

public class CircleProgressBarTemplate : MonoBehaviour
{
    public UnityEngine.UI.Image img;
  
    public void SetTexture(Sprite t)
    {
        img.sprite = t;
    }
}
