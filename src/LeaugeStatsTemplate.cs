using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds references to one global league row's UI parts.
/// </summary>
public class LeaugeStatsTemplate : MonoBehaviour
{
    public Text Name;
    public Text Score;
    public Image Thropy;
    public RawImage Picture;
}
