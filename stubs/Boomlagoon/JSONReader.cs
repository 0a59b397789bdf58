// Part of the stand-in for the Boomlagoon JSON library (JSON plug-in): reading JSON text.
// The text is parsed by System.Text.Json and turned into JSONValues.
using System.Text.Json;

namespace Boomlagoon.JSON
{
	internal static class JSONReader
	{
		// The value written in text, or null (logged through JSONLogger) when it is not valid JSON.
		public static JSONValue Read(string text)
		{
			if (string.IsNullOrEmpty(text))
			{
				JSONLogger.Error("JSON parse error: empty text");
				return null;
			}

			try
			{
				using (JsonDocument doc = JsonDocument.Parse(text))
				{
					return Convert(doc.RootElement);
				}
			}
			catch (JsonException e)
			{
				JSONLogger.Error("JSON parse error: " + e.Message + " in " + text);
				return null;
			}
		}

		private static JSONValue Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				case JsonValueKind.Object:
					JSONObject obj = new JSONObject();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						obj.Add(property.Name, Convert(property.Value));
					}
					return obj;
				case JsonValueKind.Array:
					JSONArray array = new JSONArray();
					foreach (JsonElement item in element.EnumerateArray())
					{
						array.Add(Convert(item));
					}
					return array;
				default:
					return JSONValue.Null;
			}
		}
	}
}
