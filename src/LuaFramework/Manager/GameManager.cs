/*
 * Runs startup as a chain of coroutines and callbacks, where each step starts the next one. It
 * optionally shows a notice panel. It then copies the bundles listed in the StreamingAssets
 * manifest if that manifest is newer than the persisted one, and downloads from the CDN the
 * bundles whose value differs from the local entries. After that it can refresh the server list,
 * and finally it binds Lua types and starts the Lua scripts. In every manifest the first line is a
 * header of the form "version,clientVersion", and each later line begins with "name,value", with
 * path and size following in CDN entries. localInfo and localFiles hold the persisted manifest
 * between steps, and a failure posts a message and ends the chain.
 */
using UnityEngine;
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using System.Collections.Generic;
using LuaInterface;

namespace LuaFramework.Manager
{
    /// <summary>
    /// 游戏管理器，管理游戏流程
    /// </summary>
    public class GameManager : LuaBehaviour
    {
        /// <summary>
        /// Reset and summed in CheckBundles from field 3 of each queued CDN line; it is shown in
        /// megabytes, so 5242880 displays as "5.00".
        /// </summary>
        private int downloadFilesSize = 0;  //下载文件总大小
        /// <summary>
        /// Header line of the persisted manifest; while it is null or empty, CheckLoadInfo accepts
        /// any incoming manifest.
        /// </summary>
        private string localInfo = null;    //本地bundle info
        /// <summary>
        /// Persisted manifest lines, with the header at index 0; it stays an empty array when no
        /// manifest file exists, so CheckBundles then queues every CDN bundle.
        /// </summary>
        private string[] localFiles;

        List<string> downloadFiles = new List<string>();
        List<string> downloadOKFiles = new List<string>();
        List<string> decompressFiles = new List<string>();

        private void Awake()
        {

        }

        // Use this for initialization
        void Start()
        {
            Init();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        void Init()
        {
            GameListener.Init();
            facade.SendMessageCommand("UpdateMessage", "Init");
            if (!Directory.Exists(ResourcesManager.bundleDataPath))
            {
                // Bundles from both StreamingAssets and the CDN are written under this directory,
                // so it must exist before either copy runs.
                Directory.CreateDirectory(ResourcesManager.bundleDataPath); //暂时用这个目录
            }            
            // Keeps this object across scene loads, so the coroutines started here keep running.
            DontDestroyOnLoad(gameObject);  //防止销毁自己            

            //语言
            Localization.language = "Localization";
            if (ConfigManager.type == ConfigManager.ClientType.China)
            {
                // China clients first show the notice panel for three seconds, and StartLoad runs
                // afterwards.
                StartCoroutine(WaitBordcast());
            }
            else
            {
                StartLoad();
            }

            Screen.sleepTimeout = SleepTimeout.NeverSleep; //屏幕常亮
            Application.targetFrameRate = 30;
        }

        /// <summary>
        /// Creates the notice panel, waits three seconds, destroys it and continues the chain with
        /// StartLoad.
        /// </summary>
        System.Collections.IEnumerator WaitBordcast()
        {
            GameObject bordcast = LoadGameObject("Prefabs/BordcastPanel");
            yield return new WaitForSeconds(3f);
            Destroy(bordcast);
            StartLoad();
        }

        /// <summary>
        /// loadLocalFilesInfo
        /// </summary>
        void StartLoad()
        {
            // Reset first, so a missing manifest file leaves no local entries and a null
            // localInfo.
            localFiles = new string[0];
            string loadfile = ResourcesManager.persistentDataPath + "bundlesfiles.text";
            if (File.Exists(loadfile))
            {
                string txt = File.ReadAllText(loadfile);
                localFiles = txt.Split(new char[] { '\n' });
                localInfo = localFiles[0];
            }
            StartCoroutine(GetStreamingAssets());
        }

        /// <summary>
        /// 启动steaming asset 同步.
        /// </summary>
        System.Collections.IEnumerator GetStreamingAssets()
        {
            LoadGameObject("Prefabs/UpdatePanel");

            // Waits one frame after creating the update panel before posting the first message.
            yield return new WaitForEndOfFrame();
            facade.SendMessageCommand("UpdateMessage", Localization.Get("loadStreamingAssets"));
            WWW www = new WWW(ResourcesManager.streamingAssetsWWWPath + "bundlesfiles.text");
            yield return www;
            if (www.error != null)
            {
                // A failed read is passed on as an empty string, which makes CheckStreamingAssets
                // skip straight to the CDN step.
                CheckStreamingAssets(string.Empty);
                yield break;
            }
            CheckStreamingAssets(www.text);
        }

        /// <summary>
        /// 比较.
        /// </summary>
        void CheckStreamingAssets(string file)
        {
            if(file==string.Empty)
            {
                StartLoadCDNBundles();
                return;
            }

            string[] files = file.Split(new char[] { '\n' });
            // Only the header decides; the copy runs when the shipped manifest is newer than the
            // persisted one, or when nothing is persisted yet.
            bool load = CheckLoadInfo(files[0]);
            if (load)
            {
                StartCoroutine(LoadStreamingBundles(file));
            }
            else
            {
                StartLoadCDNBundles();
            }
        }

        /// <summary>
        /// Returns whether the incoming header txt is newer than localInfo. Example: local
        /// "5,1.2.3" and new "4,1.3.0" compare 1=1 and then 3&gt;2, so the result is true even
        /// though 4&lt;5. With "5,1.2.9" and "6,1.2.0" the first two parts tie, and 6&gt;5 gives
        /// true. Equal headers give false.
        /// </summary>
        bool CheckLoadInfo(string txt)
        {
            //local
            if (string.IsNullOrEmpty(localInfo))
            {
                return true;
            }
            if (string.IsNullOrEmpty(txt))
            {
                return false;
            }
            string[] local = localInfo.Split(new char[] { ',' });
            long localVer = long.Parse(local[0]);
            string[] localClientVerStrs = local[1].Split(new char[] { '.' });
            //new
            string[] newinfo = txt.Split(new char[] { ',' });
            long newinfoVer = long.Parse(newinfo[0]);
            string[] newClientVerStrs = newinfo[1].Split(new char[] { '.' });
            // Compares only the first Length-1 dotted parts of the new client version, so the last
            // part never affects the result; if these parts tie, the numeric version decides.
            for (int i = 0; i < newClientVerStrs.Length - 1; i++)
            {
                if (int.Parse(newClientVerStrs[i]) > int.Parse(localClientVerStrs[i]))
                {
                    return true;
                }
                if (int.Parse(newClientVerStrs[i]) < int.Parse(localClientVerStrs[i]))
                {
                    return false;
                }
            }
            if (newinfoVer > localVer)
            {
                return true;
            }
            else
            {
                return false;
            }            
        }

        /// <summary>
        /// 启动,从StreamingAssets下copy . 
        /// </summary>
        System.Collections.IEnumerator LoadStreamingBundles(string files)
        {
            // Index 0 is the header, so the copy loop starts at 1.
            string[] streamingFiles = files.Split(new char[] { '\n' });
            for (int i = 1; i < streamingFiles.Length; i++)
            {
                string[] bundleArr = streamingFiles[i].Split(new char[] { ',' });
                // Entries whose name resolves outside bundleDataPath are skipped here, whereas
                // LoadBundles aborts on them.
                if (!IsBundlePathInside(bundleArr[0]))
                {
                    continue;
                }
                facade.SendMessageCommand("UpdateMessage", Localization.Format("copy", bundleArr[0])); 
                WWW www = new WWW(ResourcesManager.streamingAssetsWWWPath + "bundle/" + bundleArr[0]);

                yield return www;
                // An error or an empty body stops the whole chain, because OnUpdateFailed only
                // posts a message.
                if (www.error != null || www.bytes.Length == 0)
                {
                    OnUpdateFailed(bundleArr[0]);
                    yield break;
                }
                File.WriteAllBytes((ResourcesManager.bundleDataPath + bundleArr[0]), www.bytes);
                // Progress is (i+1)/lines: a header plus 10 bundles gives 2/11 after the first
                // copy and 11/11 after the last.
                facade.SendMessageCommand("UpdateProgress", (i + 1f) / streamingFiles.Length);
            }
            // The shipped manifest becomes the persisted one, written as UTF-8 without a BOM, and
            // the local state is reloaded so that CheckBundles compares the CDN list against it.
            File.WriteAllText(ResourcesManager.persistentDataPath + "bundlesfiles.text", files, new UTF8Encoding(false));
            localFiles = files.Split(new char[] { '\n' });
            localInfo = localFiles[0];
            StartLoadCDNBundles();
        }

        /// <summary>
        /// 启动,下载CDN bundle信息 .
        /// </summary>
        void StartLoadCDNBundles()
        {
            StartCoroutine(GetCDNFile());
        }

        /// <summary>
        /// get 下载CDN　bundle信息
        /// </summary>
        System.Collections.IEnumerator GetCDNFile()
        {
            facade.SendMessageCommand("UpdateMessage", Localization.Get("loadBundlesListFile"));
            // The random v parameter makes each request URL different, which avoids cached copies
            // of the manifest.
            string url = string.Concat(ConfigManager.updateWebUrl, "bundlesfiles.text?v=" + UnityEngine.Random.Range(1,int.MaxValue));
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                // Only posts the network warning; nothing retries, so startup stays at this point.
                OnCheckVersionFailed(string.Empty);
                yield break;
            }
            CheckBundles(www.text);
        }

        /// <summary>
        /// 启动CDN bundle信息,比较信息 . 
        /// </summary>
        void CheckBundles(string cdnFile)
        {
            facade.SendMessageCommand("UpdateMessage", Localization.Get("CheckBundles"));
            string[] fileArr = cdnFile.Split(new char[] { '\n' });
            //版本情况
            bool load = CheckLoadInfo(fileArr[0]);
            // If the CDN header is not newer, no bundle is compared or downloaded.
            if (!load)
            {
                LoadBundlesFinish();
                return;
            }

            List<string> listLoadBundles = new List<string>();
            Dictionary<string, string> dicLocalBundles = new Dictionary<string, string>();
            downloadFilesSize = 0;
            // Maps bundle name to value from the persisted lines; Add throws if a name appears
            // twice.
            for (int i = 1; i < localFiles.Length; i++)
            {
                string[] bundleArr = localFiles[i].Split(new char[] { ',' });
                dicLocalBundles.Add(bundleArr[0], bundleArr[1]);
            }
            for (int i = 1; i < fileArr.Length; i++)
            {
                string[] bundleArr = fileArr[i].Split(new char[] { ',' });
                // A CDN bundle is queued when its name is absent locally or its value differs, for
                // example "ui,abc" locally against "ui,abd" on the CDN.
                if (!dicLocalBundles.ContainsKey(bundleArr[0]) || dicLocalBundles[bundleArr[0]] != bundleArr[1])
                {
                    listLoadBundles.Add(fileArr[i]);
                    downloadFilesSize += int.Parse(bundleArr[3]);
                }
            }
            if (listLoadBundles.Count > 0)
            {
                // Off local-area networks the download waits for confirmation in a message box
                // showing the total size, and LoadBundles starts only from the box's callback.
                if (Application.internetReachability != NetworkReachability.ReachableViaLocalAreaNetwork)
                {
                    GameObject gameobject = LoadGameObject("Prefabs/LoadMessageBox");
                    LoadBundlesMessageControl loadBundlesMessageControl = gameobject.GetComponent<LoadBundlesMessageControl>();
                    loadBundlesMessageControl.SetData(Localization.Format("loadMessage", (downloadFilesSize / 1024.0 / 1024.0).ToString("f2")), () => { StartCoroutine(LoadBundles(dicLocalBundles, listLoadBundles, fileArr[0])); });
                }
                else
                {
                    StartCoroutine(LoadBundles(dicLocalBundles, listLoadBundles, fileArr[0]));
                }
            }
            else
            {
                LoadBundlesFinish();
            }
        }

        /// <summary>
        /// 启动,下载bundle
        /// </summary>
        System.Collections.IEnumerator LoadBundles(Dictionary<string, string> dicLocalBundles, List<string> listLoadBundles, string info)
        {
            for (int i = 0; i < listLoadBundles.Count; i++)
            {
                string[] bundleArr = listLoadBundles[i].Split(new char[] { ',' });
                // A name that escapes bundleDataPath aborts the whole download here.
                if (!IsBundlePathInside(bundleArr[0]))
                {
                    OnUpdateFailed(bundleArr[0]);
                    yield break;
                }
                facade.SendMessageCommand("UpdateMessage", Localization.Format("load", bundleArr[0]));
                // The URL is the update base plus the path field, with the value field as the
                // query string.
                WWW www = new WWW(ConfigManager.updateWebUrl + bundleArr[2] + "?" + bundleArr[1]);

                // Posts the percentage every frame until the request finishes.
                while (!www.isDone)
                {
                    facade.SendMessageCommand("UpdateDownloadSpeed", (www.progress * 100f).ToString("f2") + "%");
                    yield return new WaitForEndOfFrame();
                }
                if (www.error != null || www.bytes.Length == 0)
                {
                    OnUpdateFailed(www.error);
                    yield break;
                }

                facade.SendMessageCommand("UpdateDownloadSpeed", (www.progress * 100).ToString("f2") + "%");
                facade.SendMessageCommand("UpdateMessage", Localization.Format("save", ResourcesManager.bundleDataPath + bundleArr[0]));

                // Each bundle is saved and its new value recorded before the next one starts.
                File.WriteAllBytes((ResourcesManager.bundleDataPath + bundleArr[0]), www.bytes);
                facade.SendMessageCommand("UpdateProgress", (i + 1f) / listLoadBundles.Count);
                if (!dicLocalBundles.ContainsKey(bundleArr[0]))
                {
                    dicLocalBundles.Add(bundleArr[0], bundleArr[1]);
                }
                else
                {
                    dicLocalBundles[bundleArr[0]] = bundleArr[1];
                }

                // After each bundle, the manifest is rewritten with the old header. If the run
                // stops midway, the next CheckLoadInfo still sees the CDN as newer, and already
                // saved bundles then match and are skipped.
                string txt = localInfo;
                foreach (KeyValuePair<string, string> item in dicLocalBundles)
                {
                    txt = txt + "\n" + item.Key + "," + item.Value;
                }
                File.WriteAllText(ResourcesManager.persistentDataPath + "bundlesfiles.text", txt, new UTF8Encoding(false));
            }

            // Only after every bundle succeeds is the header replaced by the CDN header, which
            // marks the update complete. Local entries absent from the CDN list are kept.
            string txt2 = info;
            foreach (KeyValuePair<string, string> item in dicLocalBundles)
            {
                txt2 = txt2 + "\n" + item.Key + "," + item.Value;
            }
            facade.SendMessageCommand("UpdateMessage", Localization.Format("save", "bundlesfiles"));
            File.WriteAllText(ResourcesManager.persistentDataPath + "bundlesfiles.text", txt2, new UTF8Encoding(false));
            LoadBundlesFinish();
        }

        /// <summary>
        /// Returns true only when name is non-empty and not rooted, and the full path of
        /// bundleDataPath plus name is strictly longer than the base and starts with it. For
        /// example, "a/../../x" resolves above the base and is rejected.
        /// </summary>
        private static bool IsBundlePathInside(string name)
        {
            if (string.IsNullOrEmpty(name) || Path.IsPathRooted(name))
            {
                return false;
            }
            string basePath = ResourcesManager.bundleDataPath;
            string baseFull = Path.GetFullPath(string.IsNullOrEmpty(basePath) ? "." : basePath);
            string targetFull = Path.GetFullPath(basePath + name);
            return targetFull.Length > baseFull.Length && targetFull.StartsWith(baseFull, StringComparison.Ordinal);
        }

        GameObject LoadGameObject(string path)
        {
            // Loads the prefab from Resources, parents it under the object tagged MainCamera, and
            // resets its local position and scale.
            GameObject prefabGameobject = Instantiate(Resources.Load(path)) as GameObject;
            GameObject canvasGameObject = GameObject.FindWithTag("MainCamera");
            prefabGameobject.transform.SetParent(canvasGameObject.transform);
            prefabGameobject.transform.localPosition = Vector3.zero;
            prefabGameobject.transform.localScale = Vector3.one;
            return prefabGameobject;
        }

        /// <summary>
        /// LoadBundlesFinish
        /// </summary>
        void LoadBundlesFinish()
        {
            // The server list step is optional; either branch ends in LoadAllFinish.
            if (ConfigManager.loadServerList)
            {
                StartCoroutine(GetServerList());
            }
            else
            {
                LoadAllFinish();
            }
        }

        /// <summary>
        /// get server list
        /// </summary>
        System.Collections.IEnumerator GetServerList()
        {
            facade.SendMessageCommand("UpdateMessage", Localization.Get("downSever"));
            string url = ConfigManager.urlServerList + "servermd5.txt?v=" + UnityEngine.Random.Range(1, int.MaxValue);
            WWW www = new WWW(url);
            yield return www;
            if (www.error != null)
            {
                OnUpdateFailed(string.Empty);
                yield break;
            }
            // The remote md5 text is compared with the stored copy, and server.txt is downloaded
            // only when they differ, including the first run, when the stored copy is empty.
            string smd5New = www.text;
            string smd5 = string.Empty;

            string localServerMd5 = ResourcesManager.persistentDataPath + "servermd5.txt";
            if (File.Exists(localServerMd5))
            {
                smd5 = File.ReadAllText(localServerMd5);
            }

            if (!smd5.Equals(smd5New))
            {
                www = new WWW(ConfigManager.urlServerList + "server.txt?v=" + UnityEngine.Random.Range(1, int.MaxValue));
                yield return www;
                if (www.error != null)
                {
                    OnUpdateFailed(Localization.Get("downSeverError"));
                    yield break;
                }
                File.WriteAllText(ResourcesManager.persistentDataPath + "server.txt", www.text, new UTF8Encoding(false));
                // The md5 is stored after the list, so the next run skips the download until the
                // remote md5 changes.
                File.WriteAllText(ResourcesManager.persistentDataPath + "servermd5.txt", smd5New, new UTF8Encoding(false));
            }

            LoadAllFinish();
        }

        /// <summary>
        /// LoadAllFinish
        /// </summary>
        void LoadAllFinish()
        {
            facade.SendMessageCommand("UpdateMessage", Localization.Get("LoadBundlesFinish"));

            StartCoroutine(InitLua());
        }

        /// <summary>
        /// Binds every name from CustomBinder.binds and yields one frame after indices 10, 20, and
        /// so on; 25 binds yield twice. It then initializes resources with OnResourceInited as the
        /// callback.
        /// </summary>
        System.Collections.IEnumerator InitLua()
        {
            string[] list = CustomBinder.binds;

            for (int i = 0; i < list.Length; ++i)
            {
                LuaBinder.Bind(LuaManager.lua.L, list[i]);
                if (i != 0 && i % 10 == 0)  //这儿是为了加载一部分后,先刷新一次界面.
                {
                    yield return new WaitForEndOfFrame();
                }
            }
            ResManager.initialize(OnResourceInited);
        }
        /// <summary>
        /// 资源初始化结束
        /// </summary>
        public void OnResourceInited()
        {
            Localization.loadFunction = DBDataManager.LoadLanguageData;


            // The default is the configured language. When AdaLanguage is set and the system
            // language is in the list for this client type, the system language is used, with both
            // Chinese variants mapped to "Chinese". Other client types keep an empty list and
            // therefore the default.
            string lt = ConfigManager.language.ToString();
            if (ConfigManager.AdaLanguage)
            {
                string[] languageArr = new string[] { };
                if (ConfigManager.type == ConfigManager.ClientType.SoutheastAsia)
                {
                    languageArr = new string[] { "Chinese", "English", "Thai", "ChineseSimplified", "ChineseTraditional" };
                }
                else if (ConfigManager.type == ConfigManager.ClientType.Turkey)
                {
                    languageArr = new string[] { "English", "Turkish" };
                }
                if (Array.IndexOf(languageArr, Application.systemLanguage.ToString()) > -1)
                {
                    if (Application.systemLanguage.ToString() == "ChineseSimplified")
                    {
                        lt = "Chinese";
                    }
                    else if (Application.systemLanguage.ToString() == "ChineseTraditional")
                    {
                        lt = "Chinese";
                    }
                    else
                    {
                        lt = Application.systemLanguage.ToString();
                    }
                }
                Debug.Log("systemLanguage=" + Application.systemLanguage.ToString() + "  lt=" + lt);
            }
            // A language saved in preferences overrides lt and is written back, but ConfigManager
            // receives lt, not the saved value.
            Localization.language = ResourcesManager.PlayerPrefsGetString("Language", lt);
            ResourcesManager.PlayerPrefsSetString("Language", ResourcesManager.PlayerPrefsGetString("Language", lt));
            ConfigManager.SetValue("language", lt);

            LuaManager.Start();
            //初始化lua代码,加载完毕后调用initialize()
            LuaManager.DoFile("Logic/Network");
            LuaManager.DoFile("Logic/GameManager");   //加载GameManager

            // From here on, Update, LateUpdate and FixedUpdate forward to the Lua manager.
            LuaBehaviour.initialize = true; 

            // The Lua function returns panel names, which are trimmed; blanks are skipped and
            // "Panel" is appended, so "Login" loads View/Shared/LoginPanel.
            object[] obj = CallMethod("LuaScriptPanel");
            foreach (object o in obj)
            {
                string name = o.ToString().Trim();
                if (string.IsNullOrEmpty(name)) continue;
                name += "Panel";
                LuaManager.DoFile("View/Shared/" + name);
            }

            //初始化lua代码,开启助手 
            NetManager.OnInit();
            CtrlManager.OnInit();
            DBDataManager.OnInit();
            NotificationManager.OnInit();
            // OnInitOK runs after the network, controller, data and notification managers are
            // initialized, and before the scene manager.
            CallMethod("OnInitOK");
            SceneManager.OnInit();
        }

        private void OnCheckVersionFailed(string file)
        {
            facade.SendMessageCommand("UpdateMessage",Localization.Get("netwarn"));
        }
        /// <summary>
        /// Posts only a warning naming the file or error; the chain that called it stops there.
        /// </summary>
        private void OnUpdateFailed(string file)
        {
            facade.SendMessageCommand("UpdateMessage", Localization.Format("loadwarn", file));
        }

        /// <summary>
        /// 析构函数
        /// </summary>
        void OnDestroy()
        {
            // Releases the network and Lua managers before stopping coroutines.
            if (NetManager != null) NetManager.Unload();
            if (LuaManager != null) LuaManager.Destroy();
            StopAllCoroutines();
            Debug.Log("~GameManager was destroyed");
        }
        
        void Update()
        {
            // Lua updates run only after OnResourceInited has set the initialize flag.
            if (LuaManager != null && LuaBehaviour.initialize)
            {
                LuaManager.Update();
            }            
        }
        void LateUpdate()
        {
            if (LuaManager != null && LuaBehaviour.initialize)
            {
                LuaManager.LateUpate();
            }            
        }
        void FixedUpdate()
        {
            if (LuaManager != null && LuaBehaviour.initialize)
            {
                LuaManager.FixedUpdate();
            }            
        }
    }
}
