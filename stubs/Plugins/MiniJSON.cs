// Stand-in for the MiniJSON plug-in, written from its callers (AssetBundleManager, DownLoadQuiz):
// Json.Deserialize gives List<object> for arrays, Dictionary<string, object> for objects, long or double for
// numbers, string, bool or null; the parsing is Newtonsoft.Json's. Invalid JSON gives null.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try
			{
				JsonTextReader reader = new JsonTextReader(new StringReader(json)) { DateParseHandling = DateParseHandling.None };
				return Plain(JToken.ReadFrom(reader));
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Plain(JToken token)
		{
			switch (token.Type)
			{
			case JTokenType.Array: return token.Select(Plain).ToList();
			case JTokenType.Object: return ((JObject)token).Properties().ToDictionary(p => p.Name, p => Plain(p.Value));
			case JTokenType.Integer: return token.ToObject<long>();
			case JTokenType.Float: return token.ToObject<double>();
			case JTokenType.Null: case JTokenType.Undefined: return null;
			default: return ((JValue)token).Value;
			}
		}
	}
}
