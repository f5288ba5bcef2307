using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/No dialog: ShowMessage opens it with a question; the Yes button calls the named method on
/// the target object, the No button only closes it.
/// </summary>
public class ConformationDialog : MonoBehaviour {
    public Text Message;
    public Text YesText;
    public Text NoText;
    GameObject Target;
    string MethodName;

    public void ShowMessage(string message, GameObject target, string methodName, string yes, string no) {
        Message.text = message;
        YesText.text = yes;
        NoText.text = no;
        Target = target;
        MethodName = methodName;
        gameObject.SetActive(true);
    }

    public void YesClick() {
        gameObject.SetActive(false);
        if (Target != null)
            Target.SendMessage(MethodName);
    }

    public void NoClick() {
        gameObject.SetActive(false);
    }
}
