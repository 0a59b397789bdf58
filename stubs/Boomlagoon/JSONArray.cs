// Stand-in for the Boomlagoon JSON library's JSONArray (JSON plug-in), written from the project's calls.
// A JSON array: a list of values.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace Boomlagoon.JSON
{
	public class JSONArray : IEnumerable<JSONValue>
	{
		private readonly List<JSONValue> values = new List<JSONValue>();

		public JSONArray()
		{
		}

		public JSONValue this[int index]
		{
			get { return values[index]; }
			set { values[index] = value; }
		}

		public int Length
		{
			get { return values.Count; }
		}

		public void Add(JSONValue value)
		{
			values.Add(value);
		}

		public void Clear()
		{
			values.Clear();
		}

		// The array written in text, or null (logged) when the text is not a JSON array.
		public static JSONArray Parse(string text)
		{
			JSONValue value = JSONReader.Read(text);
			if (value == null) return null;
			if (value.Type != JSONValueType.Array)
			{
				JSONLogger.Error("JSONArray.Parse: not a JSON array: " + text);
				return null;
			}
			return value.Array;
		}

		public IEnumerator<JSONValue> GetEnumerator()
		{
			return values.GetEnumerator();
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
			sb.Append('[');
			for (int i = 0; i < values.Count; i++)
			{
				if (i > 0) sb.Append(',');
				(values[i] ?? JSONValue.Null).Write(sb);
			}
			sb.Append(']');
		}
	}
}
