/*
 * Loads the asset bundle at Path from the cache or downloads it, shows progress, and then switches
 * to the main menu scene. The load starts at once if a previous download succeeded or the device
 * is on a local network. On mobile data, it shows a message and two buttons instead. With no
 * connection, it only shows a message. RefreshClick reruns the check, and DownLoadFrom3g starts
 * loading over mobile data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

public class MyAssetBundeleLoader : MonoBehaviour
{
    public string Path;
    public MyProgressBar progress;
    public Text text;
    public GameObject ButtonLoadFrom3G;
    public GameObject Refresh;
    public bool isDebugMode = false;
    // Use this for initialization
    void Start()
    {
        if (isDebugMode == true)
        {
            // Debug mode clears the whole cache and forces a fresh download. The saved
            // isCashLoaded flag is not reset.
            Caching.CleanCache();
        }

        CheckLoadCash();
    }

    void CheckLoadCash()
    {
        // Both buttons start hidden and are shown only in the mobile-data case below.
        ButtonLoadFrom3G.SetActive(false);
        Refresh.SetActive(false);
        // Set after a download that reported no error; once set, the cached copy loads with no
        // network check.
        int isCashLoaded = PlayerPrefs.GetInt("isCashLoaded", 0);
        
        if (isCashLoaded == 1)
        {
            text.gameObject.SetActive(false);
            StartCoroutine(LoadAssets());
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork)
        {
            StartCoroutine(LoadAssets());
        }
        else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
        {
            text.text = "No Internet Connection through WIFI";
            ButtonLoadFrom3G.gameObject.SetActive(true);
            Refresh.gameObject.SetActive(true);
        }
        else
        {
            text.text = "No Internet Connection";
        }

    }

    IEnumerator LoadAssets()
    {
        // The version argument 6 keys the cache: a cached bundle is reused only if it was stored
        // under that same version.
        WWW www = WWW.LoadFromCacheOrDownload(Path, 6);
        while (!www.isDone)
        {
            // Progress runs from 0 to 1 and is copied to the bar once per frame.
            progress.Value = www.progress;
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            text.text = www.error;
            text.gameObject.SetActive(true);
        }
        else
            PlayerPrefs.SetInt("isCashLoaded", 1);
        // The menu scene loads whether or not an error occurred.
        Application.LoadLevel("MainMenue");
        yield return null;
        // Unload(false) releases the bundle's data but keeps any assets already loaded from it.
        www.assetBundle.Unload(false);
    }

    public void RefreshClick()
    {
        CheckLoadCash();
    }

    public void DownLoadFrom3g()
    {
        StartCoroutine(LoadAssets());
        ButtonLoadFrom3G.SetActive(false);
        Refresh.SetActive(false);
    }

    /// <summary>
    /// Hides the mobile-data option but leaves Refresh shown, so the connection check can be
    /// retried.
    /// </summary>
    public void Skip()
    {
        ButtonLoadFrom3G.SetActive(false);
        Refresh.SetActive(true);

    }
}
