// Stands in for the native plugin's Android calls: showMessage opens a native message box with an OK
// button; here the title of the last one is kept so the host can see that it opened.
public static class AndroidNative
{
	public static string LastTitle;

	public static void showMessage(string title, string message)
	{
		LastTitle = title;
	}
}
