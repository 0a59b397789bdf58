// Stand-in for the Boomlagoon JSON library's JSONValue (JSON plug-in), written from the project's calls.
// One JSON value: a string, a number, a boolean, an object, an array or null.
// Each accessor answers only for its own kind: a number's Str is null, a string's Number is NaN.
using System.Globalization;
using System.Text;

namespace Boomlagoon.JSON
{
	public enum JSONValueType
	{
		String,
		Number,
		Object,
		Array,
		Boolean,
		Null
	}

	public class JSONValue
	{
		private JSONValue(JSONValueType type)
		{
			Type = type;
			Number = double.NaN;
		}

		public JSONValueType Type { get; private set; }
		public string Str { get; private set; }
		public double Number { get; private set; }
		public bool Boolean { get; private set; }
		public JSONObject Obj { get; private set; }
		public JSONArray Array { get; private set; }

		internal static readonly JSONValue Null = new JSONValue(JSONValueType.Null);

		public static implicit operator JSONValue(string str)
		{
			return str == null ? Null : new JSONValue(JSONValueType.String) { Str = str };
		}

		public static implicit operator JSONValue(double number)
		{
			return new JSONValue(JSONValueType.Number) { Number = number };
		}

		public static implicit operator JSONValue(bool boolean)
		{
			return new JSONValue(JSONValueType.Boolean) { Boolean = boolean };
		}

		public static implicit operator JSONValue(JSONObject obj)
		{
			return obj == null ? Null : new JSONValue(JSONValueType.Object) { Obj = obj };
		}

		public static implicit operator JSONValue(JSONArray array)
		{
			return array == null ? Null : new JSONValue(JSONValueType.Array) { Array = array };
		}

		// Compact JSON text of the value.
		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			Write(sb);
			return sb.ToString();
		}

		internal void Write(StringBuilder sb)
		{
			switch (Type)
			{
				case JSONValueType.String: WriteString(sb, Str); break;
				case JSONValueType.Number: sb.Append(Number.ToString("R", CultureInfo.InvariantCulture)); break;
				case JSONValueType.Boolean: sb.Append(Boolean ? "true" : "false"); break;
				case JSONValueType.Object: Obj.Write(sb); break;
				case JSONValueType.Array: Array.Write(sb); break;
				default: sb.Append("null"); break;
			}
		}

		internal static void WriteString(StringBuilder sb, string s)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
					case '"': sb.Append("\\\""); break;
					case '\\': sb.Append("\\\\"); break;
					case '\n': sb.Append("\\n"); break;
					case '\r': sb.Append("\\r"); break;
					case '\t': sb.Append("\\t"); break;
					case '\b': sb.Append("\\b"); break;
					case '\f': sb.Append("\\f"); break;
					default:
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
						else sb.Append(c);
						break;
				}
			}
			sb.Append('"');
		}
	}
}
