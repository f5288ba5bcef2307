// Stands in for the iOS native plugin: a native dialog with up to three buttons (rate, no, later). It waits on
// screen until the host or a test answers it; the answer goes to the callback.
using UnityEngine;
using System;

public class IOSDialog : EventDispatcher
{
	Action<IOSDialogResult> callback;

	public static IOSDialog Create(string title, string message, string yes, string no, string later, Action<IOSDialogResult> callback)
	{
		IOSDialog dialog = new GameObject("IOSDialog").AddComponent<IOSDialog>();
		dialog.callback = callback;
		return dialog;
	}

	// Nothing is drawn here, so the orientation changes nothing.
	public void orientationChanged(ScreenOrientation orientation)
	{
	}

	// The player's answer (called by the host or a test).
	public void Answer(IOSDialogResult result)
	{
		if (callback != null)
			callback(result);
		Destroy(gameObject);
	}
}
