using System;
using System.Collections.Generic;
using UnityEngine;
using LuaFramework.Manager;

namespace LuaFramework
{
    /// <summary>
    /// Holds the managers by key and passes start-up messages on to whoever listens.
    /// </summary>
    public class AppFacade
    {
        private static AppFacade m_Instance;
        private Dictionary<string, object> m_Managers = new Dictionary<string, object>();

        /// <summary>
        /// Raised by SendMessageCommand: the view of the start-up progress listens here.
        /// </summary>
        public event Action<string, object> MessageCommand;

        public static AppFacade Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new AppFacade();
                }
                return m_Instance;
            }
        }

        /// <summary>
        /// Puts every manager on the "GameManager" object. The GameManager comes last, so its Start
        /// finds the others registered.
        /// </summary>
        public void StartUp()
        {
            GameObject go = GameObject.Find("GameManager");
            if (go == null)
            {
                go = new GameObject("GameManager");
            }
            AddManager<PanelManager>(go, "PanelManager");
            AddManager<ResourcesManager>(go, "ResourcesManager");
            AddManager<NetworkManager>(go, "NetworkManager");
            AddManager<MusicManager>(go, "MusicManager");
            AddManager<DBDataManager>(go, "DBDataManager");
            AddManager<ControlManager>(go, "ControllManager");
            AddManager<SceneManager>(go, "SceneManager");
            AddManager<GameDataManager>(go, "GameDataManager");
            AddManager<LanguageManager>(go, "LanguageManager");
            AddManager<NotificationManager>(go, "NotificationManager");
            m_Managers["LuaScriptMgr"] = new LuaScriptMgr();
            // GetLuaBehaviour finds the GameManager beside it on this object.
            go.AddComponent<GetLuaBehaviour>();
            AddManager<GameManager>(go, "GameManager");
        }

        private void AddManager<T>(GameObject go, string typeName) where T : Component
        {
            m_Managers[typeName] = go.AddComponent<T>();
        }

        public T GetManager<T>(string typeName) where T : class
        {
            object manager;
            m_Managers.TryGetValue(typeName, out manager);
            return manager as T;
        }

        public void SendMessageCommand(string message, object body)
        {
            if (MessageCommand != null)
            {
                MessageCommand(message, body);
            }
        }
    }
}
