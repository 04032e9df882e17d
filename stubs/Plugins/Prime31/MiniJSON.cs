// Stand-in for Prime31's JSON string extensions: hashtableFromJson parses with LitJson into
// Hashtables, ArrayLists and strings. Not the plug-in.
using System.Collections;
using LitJson;

public static class MiniJsonExtensions
{
    public static Hashtable hashtableFromJson(this string json)
    {
        return (Hashtable)FromJsonData(JsonMapper.ToObject(json));
    }

    private static object FromJsonData(JsonData data)
    {
        if (data == null)
            return null;
        if (data.IsObject)
        {
            Hashtable table = new Hashtable();
            foreach (string key in data.Keys)
                table[key] = FromJsonData(data[key]);
            return table;
        }
        if (data.IsArray)
        {
            ArrayList list = new ArrayList();
            foreach (JsonData item in data)
                list.Add(FromJsonData(item));
            return list;
        }
        return data.IsString ? (string)data : data.ToString();
    }
}
