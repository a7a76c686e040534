// Stand-in for the JSONObject library (global namespace) the Arrow SDK hands JSON around in:
// parses a JSON object and gives its fields as a dictionary.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class JSONObject
{
    private readonly JObject _obj;

    public JSONObject(string json)
    {
        _obj = string.IsNullOrEmpty(json) ? new JObject() : JObject.Parse(json);
    }

    /// <summary>
    /// Strings, numbers, bools and null as their values; arrays and objects as their JSON text.
    /// </summary>
    public Dictionary<string, object> ToDictionary()
    {
        var d = new Dictionary<string, object>();
        foreach (var property in _obj.Properties())
        {
            d[property.Name] = property.Value is JValue value ? value.Value : property.Value.ToString(Formatting.None);
        }
        return d;
    }
}
