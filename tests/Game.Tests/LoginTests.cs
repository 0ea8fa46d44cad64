/*
 * Runs the login flow on the stubbed engine. It covers loading the bundled or a downloaded server
 * list, choosing the saved server, and the selection panel. SDK init, login, pay, SMS pay and exit
 * are checked through AndroidJavaObject's call log and its result codes. The file also covers the
 * version label and checks, and the Lua-driven intro story. The constructor puts every test on the
 * Base client with list loading and SMS pay off and English text; tests that need the managers
 * call StartUp first.
 */
using System;
using System.IO;
using System.Linq;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LoginTests : GameTest
    {
        /// <summary>
        /// The stubbed SDK login reports this sid, built from the device id, so asserts compare
        /// saved account names against it.
        /// </summary>
        static string Sid
        {
            get { return "sid-" + SystemInfo.deviceUniqueIdentifier; }
        }

        public LoginTests()
        {
            ConfigManager.type = ConfigManager.ClientType.Base;
            ConfigManager.loadServerList = ConfigManager.smsPay_migu = false;
            // Localized labels resolve only because Localization loads its data through
            // DBDataManager.
            Localization.loadFunction = DBDataManager.LoadLanguageData;
            Localization.language = "English";
        }

        // A downloaded list: D1 hot, D2 for debug builds only, D3 new and default, D4 default under maintenance.
        static void Download(string listVersion)
        {
            ConfigManager.loadServerList = true;
            string text = "[Server]\nNum=4\n";
            // Each row gives ID, OPEN, PRIOR and STATE in that order. For example, row { 3, 1, 1,
            // 2 } is written as ID=3, OPEN=1, PRIOR=1, STATE=2 under [Server3].
            int[,] rows = { { 1, 1, 0, 0 }, { 2, 2, 1, 0 }, { 3, 1, 1, 2 }, { 4, 1, 1, 1 } };
            for (int i = 0; i < 4; i++)
            {
                text += string.Format("[Server{0}]\nID={0}\nNAME=D{0}\nIP=127.0.0.1\nPORT=3014\nOPEN={1}\nPRIOR={2}\nSTATE={3}\n",
                    rows[i, 0], rows[i, 1], rows[i, 2], rows[i, 3]);
            }
            File.WriteAllText(ResourcesManager.persistentDataPath + "server.txt", text);
            // The value after the comma is the list version, which the tests vary to change which
            // servers are kept.
            File.WriteAllText(ResourcesManager.persistentDataPath + "servermd5.txt", "9e107d9d372bb6826bd81d3542a419d6," + listVersion);
        }

        static int[] Ids()
        {
            // A new manager on each call, so the ids reflect whatever server.txt is on disk at
            // that moment.
            ServerDataManager manager = new ServerDataManager();
            manager.LoadServerConfig();
            return manager.ServerDataList.Select(s => s.ID).ToArray();
        }

        [Fact]
        public void BundledListKeepsEveryServerAndDownloadedListKeepsOpenOnesByBuildVersion()
        {
            // With nothing downloaded, the bundled list gives servers 1 to 3 with none dropped.
            Assert.Equal(new[] { 1, 2, 3 }, Ids());
            Download("1.5.0.0");
            Assert.Equal(new[] { 1, 3, 4 }, Ids());
            Download("1.3.9.0");
            Assert.Equal(new[] { 2 }, Ids());
        }

        [Theory]
        [InlineData(0, false, "Server 1")]
        [InlineData(0, true, "D3")]
        [InlineData(2, true, "D3")]
        [InlineData(4, true, "D4")]
        public void SavedServerElseFirstDefaultOfDownloadedListElseFirstIsSelected(int saved, bool download, string name)
        {
            if (download)
            {
                Download("1.4.1.0");
            }
            // Saved 0 finds no server and falls back. Saved 2 also falls back to D3 when the list
            // is downloaded, while saved 4 keeps D4.
            PlayerPrefs.SetInt("LastServerID1", saved);
            LoginController login = Scenes.Login();
            Frames(1);
            Assert.Equal(name, login.m_SelectServerNode.m_ServerName.text);
            // Only D4, which is under maintenance, leaves the login button disabled.
            Assert.Equal(name != "D4", login.m_LoginServerBtn.isEnabled);
        }

        [Fact]
        public void ServerChosenInThePanelIsSavedWithTheSidOnSdkLogin()
        {
            StartUp();
            // StartUp sets Base; switching to China afterwards is what makes the SDK login button
            // appear.
            ConfigManager.type = ConfigManager.ClientType.China;
            PlayerPrefs.SetInt("LastServerID1", 2);
            // LastServerID1 is the selected server and LastServerID2 the one before it, as the
            // panel's last-server label shows.
            PlayerPrefs.SetInt("LastServerID2", 1);
            LoginController login = Scenes.Login();
            Frames(2);
            Assert.True(login.btnSDKLogin.gameObject.activeInHierarchy);
            Assert.Equal("Server 2", login.m_SelectServerNode.m_ServerName.text);

            // The button under the SDK server node opens the selection panel.
            login.objSdkServer.transform.Find("Button").gameObject.SendMessage("OnClick");
            Frames(1);
            SelectServerController select = login.m_SelectServer.GetComponent<SelectServerController>();
            Assert.Equal("Server 1", select.m_LastServerID2.m_ServerName.text);
            Transform grid = select.m_GridParent.transform;
            Assert.Equal(3, grid.childCount);
            ServerDataNode maintained = grid.GetChild(2).GetComponent<ServerDataNode>();
            // The third server shows the Login_8 state sprite, and clicking it leaves the
            // selection at Server 2.
            Assert.Equal("Login_8", maintained.m_ServerState.spriteName);
            maintained.gameObject.SendMessage("OnClick");
            Assert.Equal("Server 2", login.m_SelectServerNode.m_ServerName.text);
            // Picking the first server closes the panel and puts Server 1 on the SDK-side label.
            grid.GetChild(0).gameObject.SendMessage("OnClick");
            Assert.False(login.m_SelectServer.activeSelf);
            Assert.Equal("Server 1", login.m_SelectServerNode1.m_ServerName.text);

            login.btnSDKLogin.gameObject.SendMessage("OnClick");
            // The buttons hide while the SDK answer is pending, and the answer arrives on the next
            // frame.
            Assert.False(login.gridButtons.gameObject.activeSelf);
            Frames(1);
            Assert.Equal(Sid, PlayerPrefs.GetString("AccountName"));
            // After login the sid is saved as the account name and the slots swap: the chosen 1
            // becomes LastServerID1 and the former 2 moves to LastServerID2.
            Assert.Equal(1, PlayerPrefs.GetInt("LastServerID1"));
            Assert.Equal(2, PlayerPrefs.GetInt("LastServerID2"));
            Assert.True(ManagerHelper.GetNetManager().IsLoginGateServer);
        }

        [Fact]
        public void FailedInitIsRetriedAndFailedLoginShowsTheButtonsWithNoSid()
        {
            AndroidJavaObject.initCode = "1";
            LoginController login = Scenes.Login();
            Frames(3);
            // While init keeps failing it is called again, at least three times over three frames,
            // and the buttons stay hidden.
            Assert.True(AndroidJavaObject.calls.Count(c => c == "Init ") >= 3);
            Assert.False(login.gridButtons.gameObject.activeSelf);
            AndroidJavaObject.initCode = "0";
            Frames(2);
            // Once init succeeds, two more frames bring the buttons back.
            Assert.True(login.gridButtons.gameObject.activeSelf);

            AndroidJavaObject.loginCode = "1";
            login.btnSDKLogin.gameObject.SendMessage("OnClick");
            Assert.False(login.gridButtons.gameObject.activeSelf);
            Frames(1);
            // A failed login shows the buttons again, with an empty sid and no AccountName saved.
            Assert.True(login.gridButtons.gameObject.activeSelf);
            Assert.Equal(string.Empty, SDKHelp.GetSid());
            Assert.False(PlayerPrefs.HasKey("AccountName"));
        }

        [Fact]
        public void PlatformCallsAnswerThroughTheListenerAndReachAnalytics()
        {
            StartUp();
            SDKListener listener = new GameObject("SDKListener").AddComponent<SDKListener>();
            PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            // The named platform becomes a googleLogin call, and the answer on the next frame sets
            // the sid and the online flag.
            SDKHelp.PopupLogin("google");
            Frames(1);
            Assert.Contains("googleLogin ", AndroidJavaObject.calls);
            Assert.Equal(Sid, SDKHelp.GetSid());
            Assert.Equal(1, SDKHelp.IsOnline());

            player.Nick = "Ann";
            // Sent as a message, GetPlayerInfo makes the listener call SetInfo with a JSON of the
            // player, including the nick.
            listener.gameObject.SendMessage("GetPlayerInfo", "role");
            Assert.StartsWith("SetInfo role,{\"id\":0,\"name\":\"Ann\"", AndroidJavaObject.calls.Last());
            // SaveDiamond takes a snapshot, so SendEconomy reports only the change since then: 30
            // here, under the given key.
            GameListener.SaveDiamond();
            player.Diamond += 30;
            GameListener.SendEconomy("shop");
            Assert.Equal("TrackRichEvent economy,{\"shop\":\"30\"}", AndroidJavaObject.calls.Last());

            AndroidJavaObject.payCode = "0";
            // The logged amount is 12, which is the price 6 times the count 2.
            SDKHelp.Pay("order1", 1, "1", "Diamonds", "60 diamonds", 6, 2);
            Assert.Equal("Pay 1,12,Diamonds,order1", AndroidJavaObject.calls.Last());
            Frames(1);
            // With payCode 0 the success arrives on the next frame and is tracked as a purchase
            // event carrying the order id.
            Assert.StartsWith("TrackRichEvent purchase,{\"orderId\":\"order1\"", AndroidJavaObject.calls.Last());

            SDKHelp.Exit();
            Frames(1);
            Assert.True(Application.quitRequested);
            // The Login scene is registered with an empty loader so that SwitchAccount can load
            // it.
            Application.RegisterLevel(GameScene.Login, () => { });
            listener.SwitchAccount();
            Frames(1);
            Assert.Equal(GameScene.Login, Application.loadedLevelName);
        }

        [Fact]
        public void SmsPayWithinLimitsAndOnlyPaidPurchasesAddToExpenses()
        {
            StartUp();
            new GameObject("SDKListener").AddComponent<SDKListener>();
            PlayerInfo player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            ConfigManager.smsPay_migu = true;
            AndroidJavaObject.operators = 0;
            AndroidJavaObject.payCode = "0";
            SDKHelp.PaySMS("o1", 1, "2", "Diamonds", "desc", 6, 1);
            // With SMS pay on and operator 0, the log shows code 30000002 in place of the order
            // id.
            Assert.Equal("Pay 0,6,Diamonds,30000002", AndroidJavaObject.calls.Last());
            Frames(1);
            // A paid SMS purchase adds its 6 to both daily and monthly expense.
            Assert.Equal(6, player.DailyExpense);
            Assert.Equal(6, player.MonthExpense);

            AndroidJavaObject.payCode = "1";
            SDKHelp.PaySMS("o2", 1, "2", "Diamonds", "desc", 6, 1);
            Frames(1);
            // A failed payment (code 1) adds nothing.
            Assert.Equal(6, player.MonthExpense);

            // With daily expense at the limit, PaySMS uses the ordinary Pay call, so the log
            // carries the order id o3 itself.
            player.DailyExpense = ConfigManager.dailyExpense;
            SDKHelp.PaySMS("o3", 1, "2", "Diamonds", "desc", 6, 1);
            Assert.Equal("Pay 1,6,Diamonds,o3", AndroidJavaObject.calls.Last());
        }

        [Fact]
        public void VersionLabelAndVersionChecks()
        {
            GameObject go = new GameObject("Version");
            // The node is built while inactive so its label field is set before it starts.
            go.SetActive(false);
            VersionNode node = go.AddComponent<VersionNode>();
            node.m_Version = go.AddComponent<UILabel>();
            go.SetActive(true);
            Frames(1);
            Assert.Equal("Version 1.4.1.0", node.m_Version.text);

            BundleVersionChecker checker = BundleVersionChecker.GetInstance();
            checker.SetServerVersion("1.5.0.0.60");
            Assert.True(checker.CheckUpdateReference());
            checker.SaveServerVersion();
            Assert.Equal("1.5.0.0.60", PlayerPrefs.GetString("Version"));
            // A new checker reads the saved string back as CurrentVersion without its fifth part.
            Assert.Equal("1.5.0.0", new BundleVersionChecker().CurrentVersion);
            Assert.False(checker.CheckFirstInstallation());
            checker.SetServerVersion("1.3.2.0.9");
            checker.SaveServerVersion();
            Assert.True(checker.CheckFirstInstallation());
            // SavePackageVersion puts the build's own version back in place.
            checker.SavePackageVersion();
            Assert.Equal("1.4.1.0", checker.CurrentVersion);
            Assert.Equal(BundleVersion.version, PlayerPrefs.GetString("Version"));
        }

        [Fact]
        public void IntroCaptionsFollowTheClockAndEndOrSkipEndsTheStory()
        {
            StartUp();
            LuaScriptMgr lua = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            lua.DoFile("Controller/StoryAnimationCtrl");
            Localization.language = "English";
            // ended reads Lua's StoryAnimationCtrl.ended through a compiled chunk, converted to
            // int.
            Func<int> ended = () => Convert.ToInt32(((LuaFunction)lua.CallLuaFunction("load", "return StoryAnimationCtrl.ended")[0]).Call()[0]);
            GameObject go = new GameObject("Intro");
            go.SetActive(false);
            LoginAniStart intro = go.AddComponent<LoginAniStart>();
            intro.label = go.AddComponent<UILabel>();
            intro.starPlay = go.AddComponent<SkeletonAnimation>();
            intro.starPlay.skeletonDataAsset = new SkeletonDataAsset();
            // The stand animation is given a length of 20. With 0.5 s frames the story has not
            // ended at 19.5 s (39 frames) and has ended at 21.5 s (43 frames).
            intro.starPlay.skeletonDataAsset.animations["stand"] = 20f;
            go.SetActive(true);
            Frames(3, 0.5f);
            Assert.Equal(Localization.Get("LoginAniStart_label0"), intro.label.text);
            Frames(8, 0.5f);
            Assert.Equal("One day, war came.", intro.label.text);
            Frames(28, 0.5f);
            Assert.Equal(string.Empty, intro.label.text);
            Assert.Equal(0, ended());
            Frames(4, 0.5f);
            Assert.Equal(1, ended());
            // Skipping sets ended to 2, which tells it apart from the natural end, 1.
            intro.JumpAnima();
            Assert.Equal(2, ended());
        }
    }
}
