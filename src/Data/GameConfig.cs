using UnityEngine;

/// <summary>
/// The saved login: the account and the last two servers played, newest first.
/// </summary>
public class GameConfig
{
    private static GameConfig m_Instance;

    public int LastServerID1 { get; private set; }
    public int LastServerID2 { get; private set; }
    public string AccountName { get; private set; }

    public static GameConfig GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GameConfig();
        }
        return m_Instance;
    }

    public void LoadConfig()
    {
        LastServerID1 = PlayerPrefs.GetInt("LastServerID1");
        LastServerID2 = PlayerPrefs.GetInt("LastServerID2");
        AccountName = PlayerPrefs.GetString("AccountName");
    }

    /// <summary>
    /// A server other than the last one moves the last one to second place.
    /// </summary>
    public void SaveConfig(string accountName, ServerData serverData)
    {
        if (serverData.ID != LastServerID1)
        {
            LastServerID2 = LastServerID1;
            LastServerID1 = serverData.ID;
        }
        AccountName = accountName;
        PlayerPrefs.SetInt("LastServerID1", LastServerID1);
        PlayerPrefs.SetInt("LastServerID2", LastServerID2);
        PlayerPrefs.SetString("AccountName", AccountName);
        PlayerPrefs.Save();
    }
}
