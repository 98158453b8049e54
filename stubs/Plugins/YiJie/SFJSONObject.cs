// Plain stand-in of YiJie's SFJSONObject for the .NET build: a JSON object (read with LitJson) whose
// get(key) answers the value: a string, number or bool as itself, an object as another SFJSONObject, a missing key as null.
using LitJson;

public class SFJSONObject
{
    JsonData mData;

    public SFJSONObject(string json)
    {
        mData = JsonMapper.ToObject(json);
    }

    SFJSONObject(JsonData data)
    {
        mData = data;
    }

    public object get(string key)
    {
        if (!mData.ContainsKey(key) || mData[key] == null)
            return null;
        JsonData v = mData[key];
        switch (v.GetJsonType())
        {
            case JsonType.Object: return new SFJSONObject(v);
            case JsonType.String: return (string)v;
            case JsonType.Int: return (int)v;
            case JsonType.Long: return (long)v;
            case JsonType.Double: return (double)v;
            case JsonType.Boolean: return (bool)v;
        }
        return v;
    }
}
