/*
 * Drives the login scene end to end against a GateServer and a Connector on free loopback ports.
 * OpenLogin writes the server list naming the gate, starts the game with server-list loading and
 * English texts, opens the login scene and waits for the SDK login button; PressLogin then clicks
 * it. Each test follows one path: login reaching the loading scene with the player's data, a gate
 * refusing the client's version, no server answering, and the connector stopping after login. Each
 * reads the outcome from the scene, the player data, the platform calls or the UIMessageBox text.
 */
using System;
using System.Net;
using System.Net.Sockets;
using LuaFramework.Manager;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NetworkLoginTests : GameTest
    {
        GateServer m_Gate;
        Connector m_Connector;
        LoginController m_Login;

        public override void Dispose()
        {
            m_Gate?.Stop();
            m_Connector?.Stop();
            // downLatestVersion is static and turned on by the version test, so it is put back for
            // the next test.
            ConfigManager.downLatestVersion = false;
            base.Dispose();
        }

        /// <summary>
        /// Port 0 lets the system pick a free port, which is released again so a server or the list
        /// can use the number.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        // The gate and connector on loopback (unless not served), the server list naming the gate, and the
        // login scene open with its buttons shown.
        void OpenLogin(string requiredVersion = GateServer.LatestVersion, bool serve = true)
        {
            // Both ports are picked even when not serving, so the list then names a gate port with
            // nothing listening.
            int gatePort = FreePort();
            int connectorPort = FreePort();
            if (serve)
            {
                m_Connector = new Connector(connectorPort);
                m_Connector.Start();
                // With the default RequiredVersion the gate accepts the client; a version the
                // client does not meet makes it refuse.
                m_Gate = new GateServer(gatePort, connectorPort) { RequiredVersion = requiredVersion };
                m_Gate.Start();
            }
            Server.Program.WriteServerList(Application.persistentDataPath, gatePort);
            StartUp();
            ConfigManager.loadServerList = true;
            // Texts load from the game's language data in English, the language the message box
            // assertions expect.
            Localization.loadFunction = DBDataManager.LoadLanguageData;
            Localization.language = "English";
            // The registered builder keeps the LoginController when the scene loads, so tests can
            // reach its buttons.
            Application.RegisterLevel(GameScene.Login, () => m_Login = Scenes.Login());
            ManagerHelper.GetSceneManager().ChangeSceneWithAnim(GameScene.Login);
            // The loading tip shows from the login scene's start until the platform SDK's init answers, a frame later.
            RunUntil(() => m_Login != null);
            Frames(1);
            Assert.True(LoadingDataTip.Instance.tip.activeSelf);
            RunUntil(() => m_Login.btnSDKLogin.gameObject.activeInHierarchy);
            Assert.False(LoadingDataTip.Instance.tip.activeSelf);
        }

        void PressLogin()
        {
            m_Login.btnSDKLogin.gameObject.SendMessage("OnClick");
        }

        static string BoxText()
        {
            GameObject box = GameObject.Find("UIMessageBox");
            // Null while no box is open.
            return box == null ? null : box.GetComponent<UIMessageBox>().contentLabel.text;
        }

        static void Confirm()
        {
            GameObject.Find("UIMessageBox").GetComponent<UIMessageBox>().confirmButton.SendMessage("OnClick");
            // One frame after the click lets the box act on the confirmation.
            Frames(1);
        }

        [Fact]
        public void ShareLikeAndInvitesTellTheConnectorAndThePlatform()
        {
            OpenLogin();
            PressLogin();
            RunUntil(() => Application.loadedLevelName == GameScene.Loading);
            // The three platform calls are made after login; the version request sent next is
            // awaited through its answer, taskVersion 3.
            SDKHelp.Share("title");
            SDKHelp.Like();
            SDKHelp.Invites();
            NetManager.VersionReq.SendRequestVersion();
            RunUntil(() => PlayerDataManager.GetInstance().VersionData.Value.taskVersion == 3);
            Assert.Contains("facebookShare title", AndroidJavaObject.calls);
            // Like and Invites pass no argument, so their records end in a space.
            Assert.Contains("facebookLike ", AndroidJavaObject.calls);
            Assert.Contains("facebookInvites ", AndroidJavaObject.calls);
        }

        [Fact]
        public void SdkLoginGoesThroughGateAndConnectorToLoadingWithThePlayersData()
        {
            OpenLogin();
            UICamera camera = UICamera.mainCamera.GetComponent<UICamera>();
            PressLogin();
            RunUntil(() => Application.loadedLevelName == GameScene.Loading);
            Assert.Equal(GameScene.Loading, ManagerHelper.GetSceneManager().CurScene);
            PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
            // The SDK login gives a 32-character GUID, and the connector's player starts with 1000
            // gold, 100 diamonds and soldiers 101 and 102.
            Assert.Equal(32, info.GUID.Length);
            Assert.Equal(1000, info.Gold);
            Assert.Equal(100, info.Diamond);
            Assert.Equal(new[] { 101, 102 }, PlayerDataManager.GetInstance().GetPlayerSoldiers().ConvertAll(s => s.id));
            // The server time is within two seconds of the current UTC time.
            Assert.InRange(PublicTimer.GetServerTime() - DateTimeOffset.UtcNow.ToUnixTimeSeconds(), -2, 2);
            Frames(10, 1f);
            // Ten frames of one second leave about 290 of both 300-second recovery countdowns,
            // with a second either way.
            Assert.InRange(PowRecover.Instance.GetNextRecoverTime(), 289, 291);
            Assert.InRange(ArenaPowRecover.GetPowRecover().GetNextRecoverTime(), 289, 291);
            // 1 << 5 is the mask of layer 5 alone.
            Assert.Equal(1 << 5, camera.eventReceiverMask.value);
            Assert.Null(BoxText());
        }

        [Fact]
        public void GateRefusingTheVersionShowsItsErrorCodeOrAsksForTheUpdate()
        {
            OpenLogin("9.0.0.0");
            // Cleared so the later check for starShare sees only calls made in this test.
            AndroidJavaObject.calls.Clear();
            PressLogin();
            RunUntil(() => BoxText() != null);
            Assert.Equal("This version is too old: please update", BoxText());
            // The refusal leaves the socket closed.
            Assert.Equal(Pomelo.DotNetClient.NetWorkState.CLOSED, ManagerHelper.GetNetManager().SocketClient.GetNetWorkState());
            Confirm();
            ConfigManager.downLatestVersion = true;
            // Calls the click handler directly with the button, the same path a press takes.
            m_Login.OnSDKLogin(m_Login.btnSDKLogin.gameObject);
            RunUntil(() => BoxText() != null);
            Assert.Equal("A new version is out: please download it", BoxText());
            // starShare is sent only after the player confirms the update box.
            Assert.DoesNotContain("starShare ", AndroidJavaObject.calls);
            Confirm();
            Assert.Contains("starShare ", AndroidJavaObject.calls);
        }

        [Fact]
        public void RefusedConnectionShowsTheLoginFailureWhenTheTipTimesOut()
        {
            OpenLogin(serve: false);
            // The time of the press, to show the failure comes at least 8 seconds later.
            float pressed = Time.time;
            PressLogin();
            // Once the platform answers, the loading tip shows while the gate is waited for, until the wait times out.
            Frames(1);
            RunUntil(() => LoadingDataTip.Instance.tip.activeSelf);
            RunUntil(() => BoxText() != null);
            Assert.False(LoadingDataTip.Instance.tip.activeSelf);
            Assert.True(Time.time - pressed >= 8f);
            Assert.Equal("Login failed: please try again", BoxText());
            // The buttons are shown again, so the login can be retried.
            Assert.True(m_Login.gridButtons.gameObject.activeSelf);
        }

        [Fact]
        public void ConnectionLostInGameShowsTheConnectBoxWhichLogsInAgain()
        {
            OpenLogin();
            PressLogin();
            RunUntil(() => Application.loadedLevelName == GameScene.Loading);
            // The connector goes down once the player is on the loading scene.
            m_Connector.Stop();
            RunUntil(() => BoxText() != null);
            Assert.Equal("The connection to the server was lost", BoxText());
            // Confirming logs in again: the gate answers, the connector stays down, and the wait ends in the
            // same box, as the player is no longer on the login scene.
            Confirm();
            Assert.Null(BoxText());
            RunUntil(() => BoxText() != null);
            Assert.Equal("The connection to the server was lost", BoxText());
            // IsLoginGateServer is false after the failed login.
            Assert.False(ManagerHelper.GetNetManager().IsLoginGateServer);
        }
    }
}
