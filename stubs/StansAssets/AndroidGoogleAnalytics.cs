// Stands in for the Android native plugin's Google Analytics part: the screen views sent, kept in memory.
using System.Collections.Generic;

public class AndroidGoogleAnalytics : Singletone<AndroidGoogleAnalytics>
{
	public List<string> Views = new List<string>();

	public void SendView(string screen)
	{
		Views.Add(screen);
	}
}
