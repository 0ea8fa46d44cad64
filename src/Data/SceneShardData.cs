using System.Collections.Generic;

/// <summary>
/// Values handed from one scene to the next; a missing key reads 0.
/// </summary>
public class SceneShardData
{
    private static SceneShardData m_Instance;
    private Dictionary<string, int> m_Ints = new Dictionary<string, int>();

    public static SceneShardData GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new SceneShardData();
        }
        return m_Instance;
    }

    public void SetInt(string key, int value)
    {
        m_Ints[key] = value;
    }

    public int GetInt(string key)
    {
        int value;
        m_Ints.TryGetValue(key, out value);
        return value;
    }
}
