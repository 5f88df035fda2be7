// Stand-in for Facebook.MiniJSON.Json, the Facebook SDK's JSON reader: written from the game's call,
// it hands on to Newtonsoft.Json and gives back Dictionary<string, object>, List<object>, string, long,
// double, bool or null.
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace Facebook.MiniJSON;

public static class Json
{
	/// <summary>
	/// A null json throws here, whereas MiniJSON gives null.
	/// </summary>
	public static object Deserialize(string json)
	{
		try {
			return convert(JToken.Parse(json));
		} catch (Newtonsoft.Json.JsonException) {
			return null;
		}
	}

	private static object convert(JToken token)
	{
		if (token is JObject) {
			Dictionary<string, object> dic = new Dictionary<string, object>();
			foreach (JProperty p in ((JObject)token).Properties()) dic[p.Name] = convert(p.Value);
			return dic;
		}
		if (token is JArray) {
			List<object> list = new List<object>();
			foreach (JToken item in (JArray)token) list.Add(convert(item));
			return list;
		}
		return ((JValue)token).Value;
	}
}
