// Stands in for the GameAnalytics SDK (GA.API.Design.NewEvent): design events are kept in memory,
// in the order sent, instead of going to the service.
using System.Collections.Generic;

public class GA
{
	public static class API
	{
		public static class Design
		{
			public static List<KeyValuePair<string, float>> Events = new List<KeyValuePair<string, float>> ();

			public static void NewEvent (string eventName, float eventValue)
			{
				Events.Add (new KeyValuePair<string, float> (eventName, eventValue));
			}
		}
	}
}
