using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// An event with a name and named values. One made from a network answer also reads the fields of
/// the answer's body. A missing int reads 0, a missing string null.
/// </summary>
public class EventCustom
{
    private string m_EventName;
    private Dictionary<string, object> m_Values = new Dictionary<string, object>();
    private JsonElement m_Body;

    public EventCustom(string eventName)
    {
        m_EventName = eventName;
    }

    /// <summary>
    /// A network answer or push: the event is named by its route.
    /// </summary>
    public EventCustom(string route, JsonElement body)
    {
        m_EventName = route;
        m_Body = body;
    }

    public string GetEventName()
    {
        return m_EventName;
    }

    /// <summary>
    /// The body of a network answer as JSON text.
    /// </summary>
    public string GetData()
    {
        return m_Body.GetRawText();
    }

    public void SetInt(string key, int value)
    {
        m_Values[key] = value;
    }

    public int GetInt(string key)
    {
        object value;
        if (m_Values.TryGetValue(key, out value))
        {
            return System.Convert.ToInt32(value);
        }
        JsonElement field;
        if (!TryGetField(key, out field))
        {
            return 0;
        }
        if (field.ValueKind == JsonValueKind.Number)
        {
            int n;
            return field.TryGetInt32(out n) ? n : (int)field.GetDouble();
        }
        int parsed;
        return field.ValueKind == JsonValueKind.String && int.TryParse(field.GetString(), out parsed) ? parsed : 0;
    }

    public string GetString(string key)
    {
        object value;
        if (m_Values.TryGetValue(key, out value))
        {
            return value == null ? null : value.ToString();
        }
        JsonElement field;
        if (!TryGetField(key, out field) || field.ValueKind == JsonValueKind.Null)
        {
            return null;
        }
        return field.ValueKind == JsonValueKind.String ? field.GetString() : field.GetRawText();
    }

    private bool TryGetField(string key, out JsonElement field)
    {
        field = default(JsonElement);
        return m_Body.ValueKind == JsonValueKind.Object && m_Body.TryGetProperty(key, out field);
    }
}
