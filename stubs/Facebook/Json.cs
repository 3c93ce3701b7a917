// Stands in for the Facebook SDK's JSON reader (Facebook.MiniJSON.Json.Deserialize), handed on to
// LitJson (the real package). Gives what MiniJSON gives: objects as Dictionary<string, object>,
// arrays as List<object>, whole numbers as long, other numbers as double, strings, bools and
// null. Null for text that isn't JSON, and for a lone value at the top (LitJson reads only an
// object or an array there).
using System.Collections.Generic;
using LitJson;

namespace Facebook.MiniJSON
{
    public static class Json
    {
        public static object Deserialize(string json)
        {
            if (string.IsNullOrEmpty(json))
                return null;
            try
            {
                return Convert(JsonMapper.ToObject(json));
            }
            catch (JsonException)
            {
                return null;
            }
        }

        private static object Convert(JsonData data)
        {
            if (data == null)
                return null;
            if (data.IsObject)
            {
                Dictionary<string, object> obj = new Dictionary<string, object>();
                foreach (string key in data.Keys)
                    obj[key] = Convert(data[key]);
                return obj;
            }
            if (data.IsArray)
            {
                List<object> list = new List<object>();
                for (int i = 0; i < data.Count; i++)
                    list.Add(Convert(data[i]));
                return list;
            }
            if (data.IsString)
                return (string)data;
            if (data.IsBoolean)
                return (bool)data;
            if (data.IsInt)
                return (long)(int)data;
            if (data.IsLong)
                return (long)data;
            if (data.IsDouble)
                return (double)data;
            return null;
        }
    }
}
