// Stand-in for the Boomlagoon JSON library's JSONObject (JSON plug-in), written from the project's calls.
// A JSON object: named values kept in the order they were first added.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONObject : IEnumerable<KeyValuePair<string, JSONValue>>
	{
		private readonly Dictionary<string, JSONValue> values = new Dictionary<string, JSONValue>();
		private readonly List<string> keys = new List<string>();

		public JSONObject()
		{
		}

		// The value under key, or null when there is none. Setting replaces it.
		public JSONValue this[string key]
		{
			get
			{
				JSONValue value;
				return values.TryGetValue(key, out value) ? value : null;
			}
			set
			{
				if (!values.ContainsKey(key)) keys.Add(key);
				values[key] = value;
			}
		}

		// Adds the value, replacing any value already under that key.
		public void Add(string key, JSONValue value)
		{
			this[key] = value;
		}

		public void Add(KeyValuePair<string, JSONValue> pair)
		{
			this[pair.Key] = pair.Value;
		}

		public bool ContainsKey(string key)
		{
			return values.ContainsKey(key);
		}

		public string GetString(string key)
		{
			JSONValue value = Get(key, "string");
			return value == null ? null : value.Str;
		}

		public double GetNumber(string key)
		{
			JSONValue value = Get(key, "number");
			return value == null ? double.NaN : value.Number;
		}

		public bool GetBoolean(string key)
		{
			JSONValue value = Get(key, "boolean");
			return value != null && value.Boolean;
		}

		public JSONObject GetObject(string key)
		{
			JSONValue value = Get(key, "object");
			return value == null ? null : value.Obj;
		}

		public JSONArray GetArray(string key)
		{
			JSONValue value = Get(key, "array");
			return value == null ? null : value.Array;
		}

		private JSONValue Get(string key, string kind)
		{
			JSONValue value = this[key];
			if (value == null)
			{
				JSONLogger.Error("No " + kind + " with key " + key);
			}
			return value;
		}

		// The object written in text, or null (logged) when the text is not a JSON object.
		public static JSONObject Parse(string text)
		{
			JSONValue value = JSONReader.Read(text);
			if (value == null) return null;
			if (value.Type != JSONValueType.Object)
			{
				JSONLogger.Error("JSONObject.Parse: not a JSON object: " + text);
				return null;
			}
			return value.Obj;
		}

		public IEnumerator<KeyValuePair<string, JSONValue>> GetEnumerator()
		{
			foreach (string key in keys)
			{
				yield return new KeyValuePair<string, JSONValue>(key, values[key]);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal void Write(StringBuilder sb)
		{
			sb.Append('{');
			for (int i = 0; i < keys.Count; i++)
			{
				if (i > 0) sb.Append(',');
				JSONValue.WriteString(sb, keys[i]);
				sb.Append(':');
				(values[keys[i]] ?? JSONValue.Null).Write(sb);
			}
			sb.Append('}');
		}
	}
}
