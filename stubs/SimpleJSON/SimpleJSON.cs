// Stands in for SimpleJSON, the third-party JSON library: a node tree that parses and writes JSON text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace SimpleJSON
{
	/// <summary>
	/// A JSON value. A missing key reads as a placeholder that equals null, gives 0 and "" and,
	/// when written to, adds the key to its parent.
	/// </summary>
	public abstract class JSONNode
	{
		public virtual JSONNode this[string key] { get { return null; } set { } }

		public virtual JSONNode this[int index] { get { return null; } }

		public virtual int Count { get { return 0; } }

		public virtual string Value { get { return ""; } }

		public int AsInt {
			get {
				int result;
				return int.TryParse (Value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : (int)AsDouble;
			}
			set { SetData (value.ToString (CultureInfo.InvariantCulture), false); }
		}

		/// <summary>
		/// AsFloat has no setter in this stub. In SimpleJSON, setting AsFloat stores the number as
		/// the node's value.
		/// </summary>
		public float AsFloat {
			get { return (float)AsDouble; }
		}

		public double AsDouble {
			get {
				double result;
				return double.TryParse (Value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.0;
			}
			set { SetData (value.ToString ("R", CultureInfo.InvariantCulture), false); }
		}

		public bool AsBool {
			get {
				bool result;
				// Text that is neither true nor false falls back to AsInt here, so "0" and "abc"
				// both read as false. SimpleJSON reads any non-empty text that is not a boolean as
				// true.
				return bool.TryParse (Value, out result) ? result : AsInt != 0;
			}
			set { SetData (value ? "true" : "false", false); }
		}

		public JSONArray AsArray { get { return this as JSONArray; } }

		public JSONClass AsObject { get { return this as JSONClass; } }

		/// <summary>
		/// Stores a plain value in this node; quoted values are written as JSON strings.
		/// </summary>
		internal virtual void SetData (string text, bool quoted)
		{
		}

		internal virtual bool IsMissing { get { return false; } }

		public static implicit operator JSONNode (string value)
		{
			return new JSONData (value, true);
		}

		public static bool operator == (JSONNode a, object b)
		{
			if (b == null) {
				return ReferenceEquals (a, null) || a.IsMissing;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (JSONNode a, object b)
		{
			return !(a == b);
		}

		public override bool Equals (object obj)
		{
			return this == obj;
		}

		public override int GetHashCode ()
		{
			return base.GetHashCode ();
		}

		public static JSONNode Parse (string json)
		{
			int pos = 0;
			JSONNode node = ParseValue (json, ref pos);
			SkipSpace (json, ref pos);
			if (pos != json.Length) {
				throw new FormatException ("JSON: unexpected text at " + pos);
			}
			return node;
		}

		static void SkipSpace (string s, ref int pos)
		{
			while (pos < s.Length && char.IsWhiteSpace (s[pos])) {
				pos++;
			}
		}

		static JSONNode ParseValue (string s, ref int pos)
		{
			SkipSpace (s, ref pos);
			if (pos >= s.Length) {
				throw new FormatException ("JSON: unexpected end");
			}
			char c = s[pos];
			if (c == '{') {
				var obj = new JSONClass ();
				pos++;
				SkipSpace (s, ref pos);
				if (pos < s.Length && s[pos] == '}') {
					pos++;
					return obj;
				}
				while (true) {
					SkipSpace (s, ref pos);
					string key = ParseString (s, ref pos);
					SkipSpace (s, ref pos);
					Expect (s, ref pos, ':');
					obj[key] = ParseValue (s, ref pos);
					SkipSpace (s, ref pos);
					if (pos < s.Length && s[pos] == ',') {
						pos++;
						continue;
					}
					Expect (s, ref pos, '}');
					return obj;
				}
			}
			if (c == '[') {
				var array = new JSONArray ();
				pos++;
				SkipSpace (s, ref pos);
				if (pos < s.Length && s[pos] == ']') {
					pos++;
					return array;
				}
				while (true) {
					array.Add (ParseValue (s, ref pos));
					SkipSpace (s, ref pos);
					if (pos < s.Length && s[pos] == ',') {
						pos++;
						continue;
					}
					Expect (s, ref pos, ']');
					return array;
				}
			}
			if (c == '"') {
				return new JSONData (ParseString (s, ref pos), true);
			}
			int start = pos;
			while (pos < s.Length && (char.IsLetterOrDigit (s[pos]) || s[pos] == '-' || s[pos] == '+' || s[pos] == '.')) {
				pos++;
			}
			if (pos == start) {
				throw new FormatException ("JSON: unexpected '" + c + "' at " + pos);
			}
			return new JSONData (s.Substring (start, pos - start), false);
		}

		static void Expect (string s, ref int pos, char c)
		{
			if (pos >= s.Length || s[pos] != c) {
				throw new FormatException ("JSON: expected '" + c + "' at " + pos);
			}
			pos++;
		}

		static string ParseString (string s, ref int pos)
		{
			Expect (s, ref pos, '"');
			var sb = new StringBuilder ();
			while (pos < s.Length && s[pos] != '"') {
				char c = s[pos++];
				if (c != '\\') {
					sb.Append (c);
					continue;
				}
				char e = s[pos++];
				switch (e) {
				case 'n': sb.Append ('\n'); break;
				case 't': sb.Append ('\t'); break;
				case 'r': sb.Append ('\r'); break;
				case 'b': sb.Append ('\b'); break;
				case 'f': sb.Append ('\f'); break;
				case 'u':
					sb.Append ((char)int.Parse (s.Substring (pos, 4), NumberStyles.HexNumber));
					pos += 4;
					break;
				default: sb.Append (e); break;
				}
			}
			Expect (s, ref pos, '"');
			return sb.ToString ();
		}

		internal static string Quote (string text)
		{
			var sb = new StringBuilder ("\"");
			foreach (char c in text) {
				switch (c) {
				case '"': sb.Append ("\\\""); break;
				case '\\': sb.Append ("\\\\"); break;
				case '\n': sb.Append ("\\n"); break;
				case '\r': sb.Append ("\\r"); break;
				case '\t': sb.Append ("\\t"); break;
				default:
					if (c < ' ') {
						sb.Append ("\\u").Append (((int)c).ToString ("x4"));
					} else {
						sb.Append (c);
					}
					break;
				}
			}
			return sb.Append ('"').ToString ();
		}
	}

	/// <summary>
	/// A JSON object; keys keep their insertion order.
	/// </summary>
	public class JSONClass : JSONNode
	{
		readonly List<KeyValuePair<string, JSONNode>> Items = new List<KeyValuePair<string, JSONNode>> ();

		public override JSONNode this[string key] {
			get {
				int i = IndexOf (key);
				return i >= 0 ? Items[i].Value : new JSONLazyCreator (this, key);
			}
			set {
				var item = new KeyValuePair<string, JSONNode> (key, value ?? new JSONData ("null", false));
				int i = IndexOf (key);
				if (i >= 0) {
					Items[i] = item;
				} else {
					Items.Add (item);
				}
			}
		}

		public override JSONNode this[int index] {
			get { return index >= 0 && index < Items.Count ? Items[index].Value : null; }
		}

		public override int Count { get { return Items.Count; } }

		public void Remove (string key)
		{
			Items.RemoveAll (item => item.Key == key);
		}

		int IndexOf (string key)
		{
			return Items.FindIndex (item => item.Key == key);
		}

		public override string ToString ()
		{
			var sb = new StringBuilder ("{");
			for (int i = 0; i < Items.Count; i++) {
				if (i > 0) {
					sb.Append (',');
				}
				sb.Append (Quote (Items[i].Key)).Append (':').Append (Items[i].Value.ToString ());
			}
			return sb.Append ('}').ToString ();
		}
	}

	/// <summary>
	/// A JSON array.
	/// </summary>
	public class JSONArray : JSONNode
	{
		readonly List<JSONNode> Items = new List<JSONNode> ();

		public override JSONNode this[int index] {
			get { return index >= 0 && index < Items.Count ? Items[index] : new JSONLazyCreator (this, null); }
		}

		public override int Count { get { return Items.Count; } }

		public void Add (JSONNode item)
		{
			Items.Add (item ?? new JSONData ("null", false));
		}

		public override string ToString ()
		{
			var sb = new StringBuilder ("[");
			for (int i = 0; i < Items.Count; i++) {
				if (i > 0) {
					sb.Append (',');
				}
				sb.Append (Items[i].ToString ());
			}
			return sb.Append (']').ToString ();
		}
	}

	/// <summary>
	/// A string, number, boolean or null. Numbers keep the text they were read or written as.
	/// </summary>
	public class JSONData : JSONNode
	{
		string Text;
		bool Quoted;

		public JSONData (string text, bool quoted)
		{
			Text = text ?? "";
			Quoted = quoted;
		}

		public override string Value {
			get { return Text; }
		}

		internal override void SetData (string text, bool quoted)
		{
			Text = text ?? "";
			Quoted = quoted;
		}

		public override string ToString ()
		{
			return Quoted ? Quote (Text) : Text;
		}
	}

	/// <summary>
	/// What a missing key or index reads as. Writing a value through it adds the key (or appends to
	/// the array), creating missing parent objects on the way.
	/// </summary>
	internal class JSONLazyCreator : JSONNode
	{
		readonly JSONNode Parent;
		readonly string Key;
		JSONNode Created;

		public JSONLazyCreator (JSONNode parent, string key)
		{
			Parent = parent;
			Key = key;
		}

		internal override bool IsMissing { get { return Created == null; } }

		public override string Value {
			get { return Created != null ? Created.Value : ""; }
		}

		public override JSONNode this[string key] {
			get { return Created != null ? Created[key] : new JSONLazyCreator (this, key); }
			set { Put (new JSONClass ())[key] = value; }
		}

		internal override void SetData (string text, bool quoted)
		{
			Put (new JSONData (text, quoted)).SetData (text, quoted);
		}

		JSONNode Put (JSONNode node)
		{
			if (Created != null) {
				return Created;
			}
			JSONNode parent = Parent is JSONLazyCreator lazy ? lazy.Put (new JSONClass ()) : Parent;
			if (Key == null) {
				((JSONArray)parent).Add (node);
			} else {
				parent[Key] = node;
			}
			Created = node;
			return node;
		}

		public override string ToString ()
		{
			return Created != null ? Created.ToString () : "null";
		}
	}
}
