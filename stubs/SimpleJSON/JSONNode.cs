// Stands in for the SimpleJSON library: a node of a parsed JSON tree. A key or index that is not
// there gives a missing node: its own keys are missing too, it counts 0, reads as a null string and 0.
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement element;
		readonly bool exists;

		internal JSONNode(JsonElement element)
		{
			this.element = element;
			exists = element.ValueKind != JsonValueKind.Undefined;
		}

		public JSONNode this[string key]
		{
			get
			{
				JsonElement child;
				if (exists && element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child))
					return new JSONNode(child);
				return new JSONNode(default(JsonElement));
			}
		}

		public JSONNode this[int index]
		{
			get
			{
				if (exists && element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength())
					return new JSONNode(element[index]);
				return new JSONNode(default(JsonElement));
			}
		}

		public int Count
		{
			get
			{
				if (!exists) return 0;
				if (element.ValueKind == JsonValueKind.Array) return element.GetArrayLength();
				if (element.ValueKind == JsonValueKind.Object) return element.EnumerateObject().Count();
				return 0;
			}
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
			if (node == null || !node.exists || node.element.ValueKind == JsonValueKind.Null)
				return null;
			if (node.element.ValueKind == JsonValueKind.String)
				return node.element.GetString();
			return node.element.GetRawText();
		}
	}
}
