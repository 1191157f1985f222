// Stand-in for the MiniJSON_InAPP decoder, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public static class MiniJSON_InAPP
{
	// Objects become Dictionary<string, object>, arrays List<object>, numbers double; malformed input gives null.
	public static object jsonDecode(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json))
			{
				return convert(document.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object convert(JsonElement element)
	{
		switch (element.ValueKind)
		{
			case JsonValueKind.Object:
				Dictionary<string, object> table = new Dictionary<string, object>();
				foreach (JsonProperty property in element.EnumerateObject()) table[property.Name] = convert(property.Value);
				return table;
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach (JsonElement item in element.EnumerateArray()) list.Add(convert(item));
				return list;
			case JsonValueKind.String:
				return element.GetString();
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.True:
				return true;
			case JsonValueKind.False:
				return false;
			default:
				return null;
		}
	}
}
