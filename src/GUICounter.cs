using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Globalization;

/// <summary>
/// Counts the Text on this object up from 0 to a total in about 30 frames.
/// </summary>
public class GUICounter : MonoBehaviour {

	public IEnumerator LabCountDown(int Total)
	{
		Text lab = GetComponent<Text>();
		int step = Mathf.Max(1, Total / 30);
		for (int i = 0; i < Total; i += step) {
			lab.text = i.ToString("N0", CultureInfo.InvariantCulture);
			yield return null;
		}
		lab.text = Total.ToString("N0", CultureInfo.InvariantCulture);
	}
}
