// Stands in for the Android native plugin: a native Yes/No dialog. It waits on screen until the host or a test
// answers it; the answer goes out through the dispatcher's "complete" event (data: the AndroidDialogResult as int).
using UnityEngine;

public class AndroidDialog : EventDispatcher
{
	public string title;
	public string message;

	public static AndroidDialog Create(string title, string message)
	{
		AndroidDialog dialog = new GameObject("AndroidDialog").AddComponent<AndroidDialog>();
		dialog.title = title;
		dialog.message = message;
		return dialog;
	}

	// The player's answer (called by the host or a test).
	public void Answer(AndroidDialogResult result)
	{
		dispatch("complete", (int)result);
		Destroy(gameObject);
	}
}
