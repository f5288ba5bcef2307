// Stands in for the Facebook SDK's MiniJSON: writes the graph's answers as JSON text.
namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static string Serialize(object obj)
		{
			return System.Text.Json.JsonSerializer.Serialize(obj);
		}
	}
}
