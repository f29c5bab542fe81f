// Stand-in for the rest of the SimpleJSON library (JSONNode and its node kinds; JSONNull and JSON are in src/); parsing is done by System.Text.Json.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Text.Json;

namespace SimpleJSON
{
	public enum JSONNodeType { Array = 1, Object = 2, String = 3, Number = 4, NullValue = 5, Boolean = 6 }
	public enum JSONTextMode { Compact }

	public abstract class JSONNode
	{
		public abstract JSONNodeType Tag { get; }
		public virtual bool IsNull { get { return false; } }
		/// <summary>
		/// No node kind overrides the Value setter, so setting Value, and through it AsBool,
		/// changes nothing here, whereas SimpleJSON's string, number and bool nodes take the new
		/// value.
		/// </summary>
		public virtual string Value { get { return ""; } set { } }
		public virtual JSONNode this[string aKey] { get { return null; } set { } }
		public virtual JSONNode this[int aIndex] { get { return null; } }

		public virtual bool AsBool
		{
			get { return bool.TryParse(Value, out bool v) ? v : !string.IsNullOrEmpty(Value); }
			set { Value = value ? "true" : "false"; }
		}

		/// <summary>
		/// Serialize writes nothing, unlike SimpleJSON, which writes the node in its binary form.
		/// </summary>
		public virtual void Serialize(BinaryWriter aWriter) { }
		internal abstract void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode);

		public override string ToString()
		{
			var sb = new StringBuilder();
			WriteToStringBuilder(sb, 0, 0, JSONTextMode.Compact);
			return sb.ToString();
		}

		static Type nullType;

		public static JSONNode Parse(string aJSON)
		{
			using (JsonDocument doc = JsonDocument.Parse(aJSON))
				return Build(doc.RootElement);
		}

		static JSONNode Build(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var o = new JSONObject();
					foreach (JsonProperty p in e.EnumerateObject()) o[p.Name] = Build(p.Value);
					return o;
				case JsonValueKind.Array:
					var a = new JSONArray();
					foreach (JsonElement c in e.EnumerateArray()) a.list.Add(Build(c));
					return a;
				case JsonValueKind.String: return new JSONString(e.GetString());
				case JsonValueKind.Number: return new JSONNumber(e.GetDouble());
				case JsonValueKind.True: return new JSONBool(true);
				case JsonValueKind.False: return new JSONBool(false);
				default:
					nullType = nullType ?? Type.GetType("SimpleJSON.JSONNull, Assembly-CSharp", true);
					return (JSONNode)Activator.CreateInstance(nullType);
			}
		}

		internal static string Escape(string s)
		{
			var sb = new StringBuilder();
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
						if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("X4"));
						else sb.Append(c);
						break;
				}
			}
			return sb.ToString();
		}
	}

	public class JSONObject : JSONNode
	{
		readonly Dictionary<string, JSONNode> dict = new Dictionary<string, JSONNode>();

		public override JSONNodeType Tag { get { return JSONNodeType.Object; } }
		public override JSONNode this[string aKey]
		{
			// A missing key gives null here, while SimpleJSON returns a lazy-creator node that
			// compares equal to null.
			get { return dict.TryGetValue(aKey, out var n) ? n : null; }
			set { dict[aKey] = value; }
		}

		internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
		{
			aSB.Append('{');
			bool first = true;
			foreach (var p in dict)
			{
				if (!first) aSB.Append(',');
				first = false;
				aSB.Append('"').Append(Escape(p.Key)).Append("\":");
				p.Value.WriteToStringBuilder(aSB, aIndent, aIndentInc, aMode);
			}
			aSB.Append('}');
		}
	}

	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> list = new List<JSONNode>();

		public override JSONNodeType Tag { get { return JSONNodeType.Array; } }
		public override JSONNode this[int aIndex]
		{
			get { return aIndex >= 0 && aIndex < list.Count ? list[aIndex] : null; }
		}

		internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
		{
			aSB.Append('[');
			for (int i = 0; i < list.Count; i++)
			{
				if (i > 0) aSB.Append(',');
				list[i].WriteToStringBuilder(aSB, aIndent, aIndentInc, aMode);
			}
			aSB.Append(']');
		}
	}

	public class JSONString : JSONNode
	{
		string data;
		public JSONString(string aData) { data = aData; }

		public override JSONNodeType Tag { get { return JSONNodeType.String; } }
		public override string Value { get { return data; } }

		internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
		{
			aSB.Append('"').Append(Escape(data)).Append('"');
		}
	}

	public class JSONNumber : JSONNode
	{
		double data;
		public JSONNumber(double aData) { data = aData; }

		public override JSONNodeType Tag { get { return JSONNodeType.Number; } }
		public override string Value
		{
			get { return data.ToString("R", CultureInfo.InvariantCulture); }
		}

		internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
		{
			aSB.Append(Value);
		}
	}

	public class JSONBool : JSONNode
	{
		bool data;
		public JSONBool(bool aData) { data = aData; }

		public override JSONNodeType Tag { get { return JSONNodeType.Boolean; } }
		public override string Value { get { return data ? "true" : "false"; } }

		internal override void WriteToStringBuilder(StringBuilder aSB, int aIndent, int aIndentInc, JSONTextMode aMode)
		{
			aSB.Append(Value);
		}
	}
}
