/*
 * Runs the game's startup update flow end to end against a local UpdateServer. Each test gets
 * fresh temporary folders for served files and streaming assets, a server on a free loopback port,
 * and a log of every AppFacade message command. Tests seed files, then call StartUp or
 * Scenes.First and pump frames with RunUntil and Frames. They then check copied and downloaded
 * files, posted messages or Lua state. The last test calls GameManager's private CheckLoadInfo
 * through reflection to pin down its version rules.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartupTests : GameTest
    {
        /// <summary>
        /// The trailing slash is needed because every path here is built by plain concatenation,
        /// such as m_Served + "files/b.bundle".
        /// </summary>
        readonly string m_Served = Directory.CreateTempSubdirectory("game-served").FullName + "/";
        readonly string m_Streaming = Directory.CreateTempSubdirectory("game-streaming").FullName + "/";
        readonly List<string> m_Messages = new List<string>();
        readonly UpdateServer m_Server;
        readonly string m_Url;

        public StartupTests()
        {
            // Binding port 0 makes the OS choose an unused port; the listener is stopped at once
            // so UpdateServer can bind that same port.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            m_Server = new UpdateServer(port, m_Served);
            m_Url = "http://127.0.0.1:" + port + "/";
            Application.streamingAssetsPath = m_Streaming;
            // Messages are stored as "message:body" so tests can match strings like
            // "UpdateMessage:" plus localized text.
            AppFacade.Instance.MessageCommand += (message, body) => m_Messages.Add(message + ":" + body);
        }

        /// <summary>
        /// Application settings are static and shared between tests, so they are reset here;
        /// reachability returns to LAN because the first test switches it to carrier data.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            m_Server.Dispose();
            Application.streamingAssetsPath = null;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            Directory.Delete(m_Served, true);
            Directory.Delete(m_Streaming, true);
        }

        static void Write(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
        }

        [Fact]
        public void StartUpCopiesAndDownloadsBundlesAfterTheOkOnMobileDataThenOpensLogin()
        {
            // The local manifest is list 1 with a.bundle only, backed by its streaming copy; the
            // served list 2 adds b.bundle, found at files/b.bundle on the server.
            Write(m_Streaming + "bundlesfiles.text", "1,1.4.1\na.bundle,h1,a.bundle,1");
            Write(m_Streaming + "bundle/a.bundle", "A");
            Write(m_Served + "bundlesfiles.text", "2,1.4.1\na.bundle,h1,a.bundle,1\nb.bundle,h2,files/b.bundle,1");
            Write(m_Served + "files/b.bundle", "B");
            Write(m_Served + "server.txt", "[Server]\nNum=0");
            Write(m_Served + "servermd5.txt", "m1");
            // On carrier data the download waits for the player's OK, so a LoadMessageBox prefab
            // with a ConfirmButton is registered for that prompt.
            Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
            GameObject box = new GameObject("LoadMessageBox");
            // The template stays inactive so GameObject.Find only sees the instance the game
            // shows.
            box.SetActive(false);
            LoadBundlesMessageControl control = box.AddComponent<LoadBundlesMessageControl>();
            control.contentLabel = box.AddComponent<UILabel>();
            control.confirmButton = new GameObject("ConfirmButton");
            control.confirmButton.transform.SetParent(box.transform);
            Resources.Add("Prefabs/LoadMessageBox", box);
            Program.Prefabs();
            Application.RegisterLevel("Login", () => Scenes.Login());
            Scenes.First();
            Frames(1);
            // Both the update URL and the server list URL point at the local server.
            ConfigManager.SetConfig("updateWebUrl=" + m_Url + ";urlServerList=" + m_Url);

            RunUntil(() => GameObject.Find("ConfirmButton") != null);
            // By the time the prompt appears, a.bundle has already been copied from streaming
            // assets, while b.bundle still waits for the OK.
            Frames(3);
            Assert.Equal("A", File.ReadAllText(ResourcesManager.bundleDataPath + "a.bundle"));
            Assert.False(File.Exists(ResourcesManager.bundleDataPath + "b.bundle"));
            GameObject.Find("ConfirmButton").SendMessage("OnClick");
            RunUntil(() => Application.loadedLevelName == GameScene.Login);

            Assert.Equal("B", File.ReadAllText(ResourcesManager.bundleDataPath + "b.bundle"));
            // The saved manifest keeps only the name and hash of each entry, dropping the path and
            // last field.
            Assert.Equal("2,1.4.1\na.bundle,h1\nb.bundle,h2", File.ReadAllText(ResourcesManager.persistentDataPath + "bundlesfiles.text"));
            Assert.Equal("[Server]\nNum=0", File.ReadAllText(ResourcesManager.persistentDataPath + "server.txt"));
            Assert.Equal("m1", File.ReadAllText(ResourcesManager.persistentDataPath + "servermd5.txt"));
            LuaScriptMgr lua = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            // load returns a Lua function; calling it reads GameManager.initOK, which is true once
            // Lua startup has finished.
            LuaFunction initOK = (LuaFunction)lua.CallLuaFunction("load", "return GameManager.initOK")[0];
            Assert.Equal(true, initOK.Call()[0]);
        }

        [Fact]
        public void UpdateServerDownWarnsOfTheNetwork()
        {
            // No update URL is set and nothing is served, so startup ends with the netwarn
            // message.
            StartUp();
            RunUntil(() => m_Messages.Contains("UpdateMessage:" + Localization.Get("netwarn")));
        }

        [Fact]
        public void BundlePathOutsideTheBundleFolderEndsTheUpdate()
        {
            // The entry name climbs out of the bundle folder; the update stops with loadwarn for
            // that name, and nothing is written to persistentDataPath.
            Write(m_Served + "bundlesfiles.text", "2,1.4.1\n../x.bundle,h1,x.bundle,1");
            Write(m_Served + "x.bundle", "X");
            StartUp();
            ConfigManager.updateWebUrl = m_Url;
            RunUntil(() => m_Messages.Contains("UpdateMessage:" + Localization.Format("loadwarn", "../x.bundle")));
            Assert.False(File.Exists(ResourcesManager.persistentDataPath + "x.bundle"));
        }

        [Fact]
        public void StreamingBundleThatCannotBeReadEndsTheUpdate()
        {
            // The manifest lists a.bundle, but no bundle/a.bundle exists in streaming assets, so
            // the copy fails before any manifest is saved.
            Write(m_Streaming + "bundlesfiles.text", "1,1.4.1\na.bundle,h1,a.bundle,1");
            StartUp();
            RunUntil(() => m_Messages.Contains("UpdateMessage:" + Localization.Format("loadwarn", "a.bundle")));
            Assert.False(File.Exists(ResourcesManager.persistentDataPath + "bundlesfiles.text"));
        }

        [Fact]
        public void CheckLoadInfoWantsANewerClientOrListForTheSameClient()
        {
            GameManager manager = new GameObject("GameManager").AddComponent<GameManager>();
            Func<string, string, bool> check = (local, latest) =>
            {
                typeof(GameManager).GetField("localInfo", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(manager, local);
                return (bool)typeof(GameManager).GetMethod("CheckLoadInfo", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(manager, new object[] { latest });
            };
            // Each case is local then latest as "list,client": null local accepts anything, and an
            // empty latest is refused. A newer local client (1.5.1 over 1.4.1) refuses despite
            // list 9, and a newer latest client accepts whatever the list. With the same client,
            // list 1 to 2 accepts and 2 to 2 refuses.
            Assert.True(check(null, "1,1.4.1"));
            Assert.False(check("5,1.4.1", ""));
            Assert.False(check("1,1.5.1", "9,1.4.1"));
            Assert.True(check("9,1.4.1", "1,1.5.1"));
            Assert.True(check("1,1.4.1", "2,1.4.1"));
            Assert.False(check("2,1.4.1", "2,1.4.1"));
        }
    }
}
