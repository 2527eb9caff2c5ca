// Stand-in for the MiniJSON decoder the game ships, on System.Text.Json: objects come back as
// Hashtable, arrays as ArrayList, whole numbers as int, other numbers as double; text that is not
// JSON gives null. Leaves out encoding.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
    public static object JsonDecode(string json)
    {
        try
        {
            using (var doc = JsonDocument.Parse(json))
                return Convert(doc.RootElement);
        }
        catch (JsonException)
        {
            return null;
        }
    }

    static object Convert(JsonElement e)
    {
        switch (e.ValueKind)
        {
            case JsonValueKind.Object:
                var ht = new Hashtable();
                foreach (var p in e.EnumerateObject())
                    ht[p.Name] = Convert(p.Value);
                return ht;
            case JsonValueKind.Array:
                var list = new ArrayList();
                foreach (var v in e.EnumerateArray())
                    list.Add(Convert(v));
                return list;
            case JsonValueKind.String:
                return e.GetString();
            case JsonValueKind.Number:
                int i;
                return e.TryGetInt32(out i) ? (object)i : e.GetDouble();
            case JsonValueKind.True:
                return true;
            case JsonValueKind.False:
                return false;
            default:
                return null;
        }
    }
}
