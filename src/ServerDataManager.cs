/*
 * Lazily created singleton that builds the server list from INI-style text. When
 * ConfigManager.loadServerList is set, it reads server.txt and servermd5.txt from the persistent
 * data path. If the app version is newer than the version listed in servermd5.txt, it keeps only
 * OPEN = 2 entries; otherwise it keeps only OPEN = 1 entries. Without that flag it reads the
 * bundled serverconfig and keeps every entry.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Veldarex.Stonego;
using Veldarex.Stonego.UI;
using LuaFramework.Manager;

public class ServerDataManager
{
    /// <summary>
    /// Set by LoadServerConfig when the app version is newer than the listed one; it switches which
    /// OPEN value is kept.
    /// </summary>
    bool _debugMode = false;

    List<ServerData> m_ServerList = new List<ServerData>();
    private static ServerDataManager m_Instance = null;

    public List<ServerData> ServerDataList
    {
        get { return m_ServerList; }
    }

    public static ServerDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new ServerDataManager();
        }

        return m_Instance;
    }

    public void Init()
    {
        return;
    }

    /// <summary>
    /// Returns 1 if latest is higher, -1 if lower, 0 if equal, comparing dot fields left to right
    /// except the last. "1.2.3" vs "1.3.0" returns 1 at the second field, while "1.2.3" vs "1.2.9"
    /// returns 0.
    /// </summary>
    int CheckVersion(string old, string latest)
    {
        string[] split1 = old.Split('.');
        string[] split2 = latest.Split('.');

        for (int i = 0; i < split1.Length - 1; ++i)
        {
            if (int.Parse(split2[i]) > int.Parse(split1[i]))
                return 1;

            if (int.Parse(split2[i]) < int.Parse(split1[i]))
                return -1;
        }

        return 0;
    }

    public void LoadServerConfig()
    {
        string content = string.Empty;

        if (ConfigManager.loadServerList)
        {
            content = File.ReadAllText(ResourcesManager.persistentDataPath + "server.txt");

            var md5 = File.ReadAllText(ResourcesManager.persistentDataPath + "servermd5.txt");
            // The version check runs only when the md5 file holds a comma; its second field is the
            // version.
            if (md5.IndexOf(",") > -1)
            {
                if (CheckVersion(BundleVersion.version, md5.Split(',')[1]) == -1)
                {
                    _debugMode = true;
                }
            }
        }
        else
        {
            content = DBDataManager.LoadConfigData("serverconfig.txt.bytes");
        }

        IniParser parser = new IniParser(content);
        // Sections are read as Server1 to ServerN, where N is Num in the Server section;
        // GetServerData returns null for missing sections, so gaps are skipped.
        int num = parser.GetSettingToInt32("Server", "Num");
        for (int i = 1; i <= num; ++i)
        {
            ServerData data = GetServerData(parser, "Server" + Convert.ToString(i));
            if (data != null)
            {
                if (ConfigManager.loadServerList)
                {
                    if (data.Open == 1 && !_debugMode)
                    {
                        m_ServerList.Add(data);
                    }
                    else if (data.Open == 2 && _debugMode)
                    {
                        m_ServerList.Add(data);
                    }
                }
                else
                {
                    m_ServerList.Add(data);
                }
            }
        }
    }

    public ServerData GetServerDataByID(int id)
    {
        // Returns null when no loaded server has this id.
        return m_ServerList.Find(obj => obj.ID == id);
    }

    ServerData GetServerData(IniParser parser, string sectionName)
    {
        if (parser.IsExistSection(sectionName))
        {
            ServerData data = new ServerData();
            data.ID = parser.GetSettingToInt32(sectionName, "ID");
            data.Name = parser.GetSettingToString(sectionName, "NAME");
            data.IP = parser.GetSettingToString(sectionName, "IP");
            data.Port = parser.GetSettingToInt32(sectionName, "PORT");
            data.Prior = parser.GetSettingToInt32(sectionName, "PRIOR");
            data.State = (ServerState)parser.GetSettingToInt32(sectionName, "STATE");
            data.Open = parser.GetSettingToInt32(sectionName, "OPEN");
            return data;
        }

        return null;
    }
}
