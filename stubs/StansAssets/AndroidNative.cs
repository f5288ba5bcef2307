// Stands in for the native plugin's Android calls: showMessage opens a native message box with an OK
// button; here the last message is kept so the host can show it.
public static class AndroidNative
{
	public static string LastTitle;
	public static string LastMessage;

	public static void showMessage(string title, string message)
	{
		LastTitle = title;
		LastMessage = message;
	}
}
