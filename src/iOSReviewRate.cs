using UnityEngine;

namespace HexaBeatz
{
    /// <summary>
    /// Opens the store page to download or review an app; appOpend tells that it was opened.
    /// </summary>
    public class iOSReviewRate
    {
        public static bool appOpend = false;

        public static void TargetAppDownloadOrReview(string link)
        {
            Application.OpenURL(link);
            appOpend = true;
        }
    }
}
