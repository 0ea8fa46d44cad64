using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Each test starts from an empty engine, new game singletons and an empty save folder.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        static readonly Dictionary<FieldInfo, object> s_Settings = Settings();

        // The first values of the settings and of SDKHelp (whose static constructor runs once per process).
        static Dictionary<FieldInfo, object> Settings()
        {
            RuntimeHelpers.RunClassConstructor(typeof(SDKHelp).TypeHandle);
            Dictionary<FieldInfo, object> fields = new Dictionary<FieldInfo, object>();
            foreach (Type t in new[] { typeof(SDKHelp), typeof(ConfigManager) })
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (!f.IsInitOnly && !f.IsLiteral)
                    {
                        fields[f] = f.GetValue(null);
                    }
                }
            }
            return fields;
        }

        protected GameTest()
        {
            foreach (KeyValuePair<FieldInfo, object> f in s_Settings)
            {
                f.Key.SetValue(null, f.Value);
            }
            Player.Reset();
            foreach (Type t in typeof(ConfigManager).Assembly.GetTypes())
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (f.FieldType == t && !f.IsInitOnly && !f.IsLiteral)
                    {
                        f.SetValue(null, null);
                    }
                }
            }
            // SDKHelp's static constructor runs once per process: its purchase listener is registered again.
            EventDispatcher.GetInstance().RegisterFixedEventListener(EventDefine.SDK_BUY_SUCCESS,
                (Action<EventCustom>)Delegate.CreateDelegate(typeof(Action<EventCustom>), typeof(SDKHelp), "SDKBuySuccessHandler"));
            AndroidJavaObject.calls.Clear();
            AndroidJavaObject.initCode = AndroidJavaObject.loginCode = "0";
            AndroidJavaObject.payCode = "1";
            AndroidJavaObject.operators = -1;
            Application.persistentDataPath = Directory.CreateTempSubdirectory("game-test").FullName;
        }

        public virtual void Dispose()
        {
            Player.Reset();
            Directory.Delete(Application.persistentDataPath, true);
        }

        /// <summary>
        /// The managers on "GameManager", started as GlobalGenerator does, with the update server at a
        /// closed loopback port so start-up ends at its network warning without touching the scene.
        /// </summary>
        protected static void StartUp()
        {
            ConfigManager.type = ConfigManager.ClientType.Base;
            ConfigManager.loadServerList = false;
            ConfigManager.updateWebUrl = "http://127.0.0.1:9/";
            GameObject panel = new GameObject("UpdatePanel");
            panel.SetActive(false);
            Resources.Add("Prefabs/UpdatePanel", panel);
            GameObject camera = new GameObject("UICamera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            camera.AddComponent<UICamera>();
            new GameObject("GlobalGenerator").AddComponent<LuaFramework.GlobalGenerator>();
            Frames(1);
        }

        protected static void Frames(int count, float deltaTime = 0.1f)
        {
            for (int i = 0; i < count; i++)
            {
                Player.Frame(deltaTime);
            }
        }

        /// <summary>
        /// Runs frames until done holds; downloads and sockets need real time, so this waits up to 10 s.
        /// </summary>
        protected static void RunUntil(Func<bool> done, float deltaTime = 0.1f)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(watch.Elapsed.TotalSeconds < 10, "timed out");
                Player.Frame(deltaTime);
                System.Threading.Thread.Sleep(2);
            }
        }
    }
}
