// Replacement for LitJson (JsonData, JsonMapper), an outside library no registry serves here: written
// from the game's calls, it hands the JSON work on to Newtonsoft.Json.
using System;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace LitJson
{
	public class JsonData
	{
		private JToken _token;

		public JsonData() { }
		internal JsonData(JToken token) { _token = token; }

		private JObject asObject()
		{
			if (_token == null) _token = new JObject();
			return (JObject)_token;
		}
		private JArray asArray()
		{
			if (_token == null) _token = new JArray();
			return (JArray)_token;
		}
		private static JToken tokenOf(JsonData value) { return value == null || value._token == null ? JValue.CreateNull() : value._token; }

		public JsonData this[string key]
		{
			get
			{
				JToken child;
				if (!asObject().TryGetValue(key, out child)) throw new System.Collections.Generic.KeyNotFoundException(key);
				return new JsonData(child);
			}
			set { asObject()[key] = tokenOf(value); }
		}

		public JsonData this[int index]
		{
			get { return new JsonData(asArray()[index]); }
		}

		/// <summary>
		/// A value that is not an object or an array counts 0 here; LitJson throws instead.
		/// </summary>
		public int Count { get { return _token is JContainer ? ((JContainer)_token).Count : 0; } }

		public string ToJson() { return _token == null ? "{}" : _token.ToString(Formatting.None); }

		/// <summary>
		/// Objects and arrays give their JSON, and an empty JsonData gives "", where LitJson gives
		/// a fixed label.
		/// </summary>
		public override string ToString()
		{
			JValue value = _token as JValue;
			if (value == null) return _token == null ? "" : _token.ToString(Formatting.None);
			return Convert.ToString(value.Value, CultureInfo.InvariantCulture);
		}

		public static implicit operator JsonData(int value) { return new JsonData(new JValue(value)); }
		public static implicit operator JsonData(long value) { return new JsonData(new JValue(value)); }
		public static implicit operator JsonData(double value) { return new JsonData(new JValue(value)); }
		public static implicit operator JsonData(bool value) { return new JsonData(new JValue(value)); }
		public static implicit operator JsonData(string value) { return new JsonData(new JValue(value)); }
	}

	public static class JsonMapper
	{
		public static JsonData ToObject(string json)
		{
			using (JsonTextReader reader = new JsonTextReader(new System.IO.StringReader(json))) {
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Decimal;
				return new JsonData(JToken.ReadFrom(reader));
			}
		}
	}
}
