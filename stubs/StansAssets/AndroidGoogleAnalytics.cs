// Stands in for the Android native plugin's Google Analytics part: screen views go nowhere here.
public class AndroidGoogleAnalytics : Singletone<AndroidGoogleAnalytics>
{
	public void SendView(string screen)
	{
	}
}
