using UnityEngine;
using System.Collections;
using HexaBeatz;
/// <summary>
/// This class used to Manage the Gameplay after character is Dead. 
/// </summary>
public class AfterDead : MonoBehaviour
{


    static IOSDialogResult lastResult;
    /// <summary>
    /// RATED means a review prompt may be shown. OnReview sets NO while a dialog is pending, and
    /// the dialog callback sets RATED again.
    /// </summary>
    static IOSDialogResult promptState = IOSDialogResult.RATED;

    /// <summary>
    /// This Funciton used to show review functionality when character is dead.
    /// </summary>
    public static IEnumerator OnReview()
    {
        if (promptState == IOSDialogResult.RATED)
        {
            // This is set before the dialog opens, so calls made while it is pending skip the
            // prompt.
            promptState = IOSDialogResult.NO;
            RateStory();
            yield return new WaitForSeconds(0.5f);
            // Polls once per frame, with no timeout, until iOSReviewRate.appOpend becomes true. It
            // then shows the ad and clears the flag for the next prompt.
            while (true)
            {
                if (iOSReviewRate.appOpend == true)
                {
                    AlnovanAd.instance.ShowFullScreenAd ();
                    break;
                }
                yield return null;
            }
            iOSReviewRate.appOpend = false;
        }
    }
    /// <summary>
    /// This Function Will triger when Player pressed rating button on Review Pop up. 
    /// </summary>
    static void onPopUpCallBack(IOSDialogResult result)
    {
        PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyReviewDone,1);
        if (IOSDialogResult.YES == result)
        {
            // On YES after a REMIND the prompt is only re-armed; after any other answer (or the
            // first time, as lastResult starts as YES, the enum's zero value) the review link opens
            // and the prompt is re-armed.
            switch (lastResult)
            {
                case IOSDialogResult.NO:
                default:
                    iOSReviewRate.TargetAppDownloadOrReview(Constents.ReviewLink);
                    promptState = IOSDialogResult.RATED;
                    break;
                case IOSDialogResult.REMIND:
                    promptState = IOSDialogResult.RATED;
                    break;
            }
        }
        else if (IOSDialogResult.NO == result)
        {
            PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyReviewDone,1);
            AlnovanAd.instance.ShowFullScreenAd ();
            promptState = IOSDialogResult.RATED;
        }
        else if (IOSDialogResult.REMIND == result)
        {
            AlnovanAd.instance.ShowFullScreenAd ();
            promptState = IOSDialogResult.RATED;
        }
        else if (IOSDialogResult.DECLINED == result)
        {
            PlayerPrefs.SetInt(Constents.PlayerPrefsAlnovan.KeyReviewDone,1);
            AlnovanAd.instance.ShowFullScreenAd ();
            promptState = IOSDialogResult.RATED;
        }




        // Kept so the next YES answer can act on this one.
        lastResult = result;
    }

    /// <summary>
    /// This Funciton Used to handle review Pop up.
    /// </summary>
    static void RateStory()
    {
        string title = "Review";
        string message = "Would you mind if we had just 1 min, to rate it on appstore.With your feedback we can improve this app,It'll take just 1 min.";
        string yes = "Rate Now";
        string no = "No, Thanks.";
        string later = "Remind Me later";
        IOSDialog dialog = IOSDialog.Create( title, message, yes, no, later, onPopUpCallBack );
        dialog.orientationChanged(Screen.orientation);
    }
}
