// Stand-in for the engine (Unity): the application, levels, resources, saved preferences, downloads and
// device facts. Levels are built by the host: scene builders registered under the level name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaCarrierDataNetwork,
        ReachableViaLocalAreaNetwork
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        French,
        German,
        Japanese,
        Korean,
        Thai,
        Turkish,
        Vietnamese,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public static class Application
    {
        static readonly Dictionary<string, Action> s_Levels = new Dictionary<string, Action>();
        static string s_Pending;
        static string s_StreamingAssetsPath;

        public static string dataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "data");
        public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "persistent");
        /// <summary>
        /// Settable here so a test can choose the network state; Unity's internetReachability is
        /// read-only and reports the device.
        /// </summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static int targetFrameRate { get; set; }
        public static bool quitRequested { get; set; }
        public static string loadedLevelName { get; private set; } = string.Empty;

        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath ?? Path.Combine(dataPath, "StreamingAssets"); }
            set { s_StreamingAssetsPath = value; }
        }

        public static void Quit()
        {
            // Only sets quitRequested for the host to check; in Unity, Quit ends the player, and
            // the editor ignores it.
            quitRequested = true;
        }

        public static void RegisterLevel(string name, Action build)
        {
            s_Levels[name] = build;
        }

        // The level changes at the end of the frame.
        public static void LoadLevel(string name)
        {
            s_Pending = name;
        }

        internal static void Reset()
        {
            s_Levels.Clear();
            s_Pending = null;
            loadedLevelName = string.Empty;
            quitRequested = false;
        }

        internal static void LoadPending()
        {
            string name = s_Pending;
            if (name == null)
            {
                return;
            }
            s_Pending = null;
            foreach (GameObject root in Scene.roots.ToArray())
            {
                if (!root.m_Kept)
                {
                    Scene.DestroyNow(root);
                }
            }
            loadedLevelName = name;
            if (s_Levels.TryGetValue(name, out Action build))
            {
                build();
            }
        }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            return s_Assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        // A GameObject registered here leaves the scene and becomes a prefab.
        public static void Add(string path, Object asset)
        {
            if (asset is GameObject go)
            {
                Scene.MakeAsset(go);
            }
            s_Assets[path] = asset;
        }

        public static void Clear()
        {
            s_Assets.Clear();
        }
    }

    // Saved in PlayerPrefs.txt under the current persistentDataPath.
    public static class PlayerPrefs
    {
        static string File
        {
            get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); }
        }

        static Dictionary<string, string> Load()
        {
            return System.IO.File.Exists(File) ? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File)) : new Dictionary<string, string>();
        }

        static void Set(string key, string value)
        {
            Dictionary<string, string> values = Load();
            if (value == null)
            {
                values.Remove(key);
            }
            else
            {
                values[key] = value;
            }
            Directory.CreateDirectory(Application.persistentDataPath);
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return Load().TryGetValue(key, out string v) ? v : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            // Reads the stored text, so a key saved with SetString("7") gives 7 here, and a SetInt
            // value reads back through GetString as its digits; Unity keeps each key's type and
            // returns the default on a mismatch.
            return int.TryParse(GetString(key, null), out int v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value.ToString());
        }

        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return float.TryParse(GetString(key, null), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float v) ? v : defaultValue;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }

        public static bool HasKey(string key)
        {
            return Load().ContainsKey(key);
        }

        public static void DeleteKey(string key)
        {
            Set(key, null);
        }

        public static void DeleteAll()
        {
            System.IO.File.Delete(File);
        }

        /// <summary>
        /// Empty because each Set already writes the file; in Unity, Save writes pending changes to
        /// disk.
        /// </summary>
        public static void Save()
        {
        }
    }

    // A download over HTTP or from a file:// address, done in the background.
    public class WWW
    {
        static readonly HttpClient s_Client = new HttpClient();
        volatile bool m_Done;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        float m_Progress;

        public WWW(string url)
        {
            Task.Run(() => Fetch(url));
        }

        void Fetch(string url)
        {
            try
            {
                if (url.StartsWith("file://"))
                {
                    m_Bytes = System.IO.File.ReadAllBytes(url.Substring(7));
                }
                else
                {
                    using (HttpResponseMessage response = s_Client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead).Result)
                    {
                        if (!response.IsSuccessStatusCode)
                        {
                            throw new Exception((int)response.StatusCode + " " + response.ReasonPhrase);
                        }
                        long length = response.Content.Headers.ContentLength ?? 0;
                        MemoryStream data = new MemoryStream();
                        Stream stream = response.Content.ReadAsStreamAsync().Result;
                        byte[] buffer = new byte[16384];
                        int n;
                        while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            data.Write(buffer, 0, n);
                            m_Progress = length > 0 ? (float)data.Length / length : 0f;
                        }
                        m_Bytes = data.ToArray();
                    }
                }
            }
            catch (Exception e)
            {
                m_Error = (e is AggregateException a ? a.InnerException : e).Message;
            }
            m_Progress = 1f;
            m_Done = true;
        }

        public bool isDone
        {
            get { return m_Done; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public string error
        {
            get { return m_Done ? m_Error : null; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(m_Bytes).TrimStart('\uFEFF'); }
        }
    }

    public static class SystemInfo
    {
        /// <summary>
        /// Settable here and taken from the MD5 of the machine name; Unity's deviceUniqueIdentifier
        /// is read-only and comes from the device.
        /// </summary>
        public static string deviceUniqueIdentifier { get; set; } = Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Screen
    {
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
