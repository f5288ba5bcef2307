// Stands in for the SimpleJSON library: a node of a parsed JSON tree. A key or index that is not
// there gives a missing node: its own keys are missing too, it counts 0, reads as a null string and 0.
using System.Globalization;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child = default(JsonElement);
				if (element.ValueKind == JsonValueKind.Object)
					element.TryGetProperty(key, out child);
				return new JSONNode(child);
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				return new JSONNode(index >= 0 && index < Count ? element[index] : default(JsonElement));
			}
		}

		// The items of an array; 0 for anything else.
		public int Count
		{
			get { return element.ValueKind == JsonValueKind.Array ? element.GetArrayLength() : 0; }
		}

		public int AsInt
		{
			get
			{
				double value;
				double.TryParse((string)this, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
				return (int)value;
			}
		}

		public static explicit operator string(JSONNode node)
		{
			if (node.element.ValueKind == JsonValueKind.String)
				return node.element.GetString();
			if (node.element.ValueKind == JsonValueKind.Undefined || node.element.ValueKind == JsonValueKind.Null)
				return null;
			return node.element.GetRawText();
		}
	}
}
