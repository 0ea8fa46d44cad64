using System;
using System.Collections.Generic;

/// <summary>
/// Reads INI text: [Section] lines, then key=value lines; lines starting with ';' or '#' are
/// comments. Names are matched without regard to case.
/// </summary>
public class IniParser
{
    private Dictionary<string, Dictionary<string, string>> m_Sections =
        new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

    public IniParser(string content)
    {
        Dictionary<string, string> section = null;
        foreach (string raw in content.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line[0] == ';' || line[0] == '#')
            {
                continue;
            }
            if (line[0] == '[' && line[line.Length - 1] == ']')
            {
                section = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                m_Sections[line.Substring(1, line.Length - 2).Trim()] = section;
                continue;
            }
            int eq = line.IndexOf('=');
            if (section != null && eq > 0)
            {
                section[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
        }
    }

    public bool IsExistSection(string section)
    {
        return m_Sections.ContainsKey(section);
    }

    /// <summary>
    /// The value, or null if the section or key is missing.
    /// </summary>
    public string GetSettingToString(string section, string key)
    {
        Dictionary<string, string> values;
        string value;
        if (m_Sections.TryGetValue(section, out values) && values.TryGetValue(key, out value))
        {
            return value;
        }
        return null;
    }

    /// <summary>
    /// A missing value reads 0; a value that is not a number throws.
    /// </summary>
    public int GetSettingToInt32(string section, string key)
    {
        return Convert.ToInt32(GetSettingToString(section, key));
    }
}
