// Stands in for the SimpleJSON library: JSON.Parse reads JSON text into a JSONNode tree, over System.Text.Json.
using System.Text.Json;

namespace SimpleJSON
{
	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text))
				return new JSONNode(doc.RootElement.Clone());
		}
	}
}
