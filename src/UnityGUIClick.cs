/*
 * Opens the pause menu: activates NGUIRoot, then after a short wait freezes time and shows
 * PauseRootClick.
 */
using UnityEngine;
using System.Collections;

public class UnityGUIClick : MonoBehaviour {
	
	public GameObject NGUIRoot;
	public GameObject PauseRootClick;
	
	public void PauseClick()
	{
		NGUIRoot.SetActive(true);
		StartCoroutine(ShowPauseManeu());
	}
	
	IEnumerator ShowPauseManeu() 
	{
		// This wait uses scaled time, so if timeScale is already 0 when the coroutine starts, it
		// never resumes.
		yield return new WaitForSeconds(0.01f);
		Time.timeScale = 0;
		PauseRootClick.SetActive(true);
	
	}
}
