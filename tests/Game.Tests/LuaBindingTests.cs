/*
 * Runs Lua scripts inside the started game and checks what the bound C# wraps do for them: fields
 * read and written, static requests sent to a server, and wrong calls raised as Lua errors that
 * pcall catches. Load takes the game from start-up to the login scene, where the Lua state is
 * ready, and compiles a script there. LogIn then joins a Connector on a free loopback port and
 * waits for the quick login's answer. Tests that send requests call LogIn after Load and before
 * calling the script, and Dispose stops the connector before the base Dispose.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaBindingTests : GameTest
    {
        /// <summary>
        /// Set only by LogIn, so it stays null in tests that never log in; Dispose therefore stops
        /// it with ?.
        /// </summary>
        Connector m_Connector;

        public override void Dispose()
        {
            m_Connector?.Stop();
            base.Dispose();
        }

        // The managers started, then the update's end as the game reaches it: InitLua binds the wraps and the
        // Lua code starts. The script is loaded in that Lua state.
        internal static LuaFunction Load(string script)
        {
            StartUp();
            GameObject.Find("GameManager").SendMessage("LoadAllFinish");
            RunUntil(() => ManagerHelper.GetSceneManager().CurScene == GameScene.Login);
            // Lua's own load compiles the text: on success the first result is the chunk, and on a
            // syntax error it is nil followed by the message, which the assertion prints by
            // joining all results.
            object[] chunk = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr").CallLuaFunction("load", script);
            Assert.True(chunk[0] is LuaFunction, string.Join(" ", chunk));
            return (LuaFunction)chunk[0];
        }

        // Enters the connector on loopback with the game's quick login, as the login scene does after the gate.
        void LogIn()
        {
            // Binding port 0 makes the system pick a free port; the listener is stopped at once so
            // the Connector can take that number.
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            m_Connector = new Connector(port);
            m_Connector.Start();
            // The name lua goes both to ConnectGameServer and to the quick-login request, and the
            // wait ends once the player info's GUID equals it, meaning the login answer has
            // reached the game data.
            ManagerHelper.GetNetManager().ConnectGameServer("lua", "127.0.0.1", port);
            NetManager.LoginDataQuickReq.SendRequestQucikLogin("lua");
            RunUntil(() => Info().GUID == "lua");
        }

        static PlayerInfo Info()
        {
            // Fetched through the data manager at each use rather than held, so every assertion
            // reads the current player info.
            return ManagerHelper.GetGameDataManager().GetPlayerInfo();
        }

        [Fact]
        public void ScriptUsesEachWrapAndItsRequestsChangeThePlayersData()
        {
            // The script's varargs are the team and a prepared answer; its five results are read
            // back from the wraps after the writes and requests above them.
            LuaFunction script = Load(@"
                local team, answer = ...
                ConfigManager.allowedChangedLanguage = true
                ConfigManager.SetValue('language', 'English')
                ConfigManager.serverId = 7.9
                SDKHelp.useLog = true
                SDKHelp.LogTrigger(SDKHelp.LOG_PAY)
                GameListener.TrackEvent('shop', 'open')
                local buy = NetCardBuy.New()
                buy.Id, buy.Gold = 2, 1200
                NetManager.BattleDataReq.SendRequestNormalFight(1, team, -1)
                NetManager.BattleSettleDataReq.SendRequestBattleSettle(1, 3, 90, 0, team, team, 0, 0, 0, 0, 0, 0)
                NetManager.ActivityDataReq.SendRequestBuyVIP()
                NetManager.ActivityDataReq.OnResponseGetMCardData(answer)
                return tostring(ConfigManager.language), ConfigManager.serverId, NetCardBuy.GetClassType(), buy.Goods, buy.VIPInfo");
            LogIn();
            // Built by hand and passed to OnResponseGetMCardData inside the script, so the MCard
            // EndTime of 99 is applied without any request to the connector.
            NetEventBase answer = new NetEventBase("connector.activityHandler.getMCardData", null, "{\"ErrCode\":-1,\"MCard\":{\"EndTime\":99}}");

            // The C# List<int> reaches Lua as the team and is passed on unchanged to both the
            // fight request and the settlement request.
            object[] results = script.Call(new List<int> { 1, 2 }, answer);

            // Lua numbers come back as doubles; serverId was assigned 7.9 and reads 7.0, so it
            // keeps only the whole part.
            Assert.Equal(new object[] { "English", 7.0, typeof(NetCardBuy) }, results[..3]);
            // Goods and VIPInfo are checked by type only: the new NetCardBuy hands back C# objects
            // for them, though the script set only Id and Gold.
            Assert.IsType<List<CommonItem>>(results[3]);
            Assert.IsType<VIPInfo>(results[4]);
            // AndroidJavaObject.calls records each platform call as its method name and arguments:
            // LOG_PAY is recorded as pay, and TrackEvent's two strings are joined by a comma.
            Assert.Contains("LogTrigger pay", AndroidJavaObject.calls);
            Assert.Contains("TrackEvent shop,open", AndroidJavaObject.calls);
            Assert.Equal(99, PlayerDataManager.GetInstance().MCardData.Value.EndTime);
            // The VIP answer comes back asynchronously, so the copy and player values are read
            // only after it has arrived.
            RunUntil(() => PlayerDataManager.GetInstance().VIPInfo.Value != null);
            // The connector's answers: fight and settlement recorded, 300 gold for three stars, VIP 1 for 100 diamonds.
            NormalCopiesData copy = LuaHelper.GetNormalCopiesData(1);
            Assert.Equal(new[] { 3, 1 }, new[] { copy.Star, copy.Count });
            // DupNow 2 follows the settlement of copy 1; gold 1300 is a starting 1000 plus the
            // 300, and 0 diamonds is what is left after the 100 spent on VIP level 1.
            Assert.Equal(new[] { 2, 1300, 0, 1 }, new[] { Info().DupNow, Info().Gold, Info().Diamond, PlayerDataManager.GetInstance().VIPInfo.Value.Level });

            // The next level costs 200 diamonds: refused, its error code is shown (Chinese, the first language)
            // and nothing changes.
            NetManager.ActivityDataReq.SendRequestBuyVIP();
            // The refusal appears as a UIMessageBox object found by name, which may take frames,
            // hence the wait.
            RunUntil(() => GameObject.Find("UIMessageBox") != null);
            Assert.Equal("钻石不足", GameObject.Find("UIMessageBox").GetComponent<UIMessageBox>().contentLabel.text);
            Assert.Equal(1, PlayerDataManager.GetInstance().VIPInfo.Value.Level);
        }

        [Fact]
        public void ScriptSendsNetworkHelperRequestsAndTheAnswersReachThePlayersData()
        {
            // Called with a purchase, the script only hands it to DealWithCardShop. Called with
            // nothing, it sends the mail, version and card-buy requests and returns the error
            // messages of two bad calls, which pcall gives as its second result, followed by the
            // helper's type.
            LuaFunction script = Load(@"
                local bought = ...
                if bought then return LuaFramework.LuaHelper.DealWithCardShop(bought, bought.Id) end
                local net = LuaFramework.LuaNetworkHelper
                net.SendRequestReceiveAllMail()
                net.SendRequest('connector.versionHandler.version')
                net.SendRequestCardBuy(2)
                local _, count = pcall(net.SendRequestReceiveMail)
                local _, type = pcall(net.SendRequest, 1)
                return count, type, net.GetClassType()");
            LogIn();
            NetCardBuy buy = null;
            // The listener only keeps the cardBuy answer; IncludeFields lets System.Text.Json fill
            // NetCardBuy's public fields too. Nothing here applies the purchase.
            EventDispatcher.GetInstance().RegisterNetEventListener("connector.cardShopHandler.cardBuy",
                ev => buy = JsonSerializer.Deserialize<NetCardBuy>(ev.GetData(), new JsonSerializerOptions { IncludeFields = true }));

            object[] results = script.Call();

            // The first message comes from SendRequestReceiveMail called with no argument, the
            // second from SendRequest given a number.
            Assert.Equal(new object[] { "wrong number of arguments: 0 given, 1 expected",
                "invalid arguments to method: LuaFramework.LuaNetworkHelper.SendRequest", typeof(LuaNetworkHelper) }, results);
            // The connector's answers: the mail's 100 gold, the versions (today's reward unclaimed), then the good for 20
            // diamonds, which only the script's handler applies: the spending is reported and its 200 gold count once.
            RunUntil(() => buy != null);
            // activityVersion 1, gold 1100 (the starting 1000 plus the mail's 100) and 100
            // diamonds show that the answers were applied and the 20-diamond purchase not yet.
            Assert.Equal(new[] { 1, 1100, 100 }, new[] { PlayerDataManager.GetInstance().VersionData.Value.activityVersion, Info().Gold, Info().Diamond });
            // This second call takes the DealWithCardShop branch with the deserialised answer.
            script.Call(buy);
            Assert.Contains("TrackRichEvent economy,{\"tehuishangcheng_buy\":\"-20\"}", AndroidJavaObject.calls);
            // 1300 is 1100 plus the good's 200 gold, and 80 is 100 less 20.
            Assert.Equal(new[] { 1300, 80 }, new[] { Info().Gold, Info().Diamond });
        }

        [Fact]
        public void ScriptErrorsAreLuaErrorsTheScriptCatches()
        {
            // fails returns false when the call succeeds and the error message when it raises, so
            // a wrap that did not raise would show as false.
            LuaFunction script = Load(@"
                local buy = NetCardBuy.New()
                local function fails(f, ...) local ok, e = pcall(f, ...) return not ok and e end
                return fails(NetManager.BattleDataReq.SendRequestGoldCopiesData),
                    fails(NetManager.BattleDataReq.SendRequestGoldCopiesData, 1, 2),
                    fails(NetManager.ActivityDataReq.New),
                    fails(function() return buy.Price end),
                    fails(function() buy.Price = 1 end),
                    fails(NetCardBuy.New, 1)");

            object[] errors = script.Call();

            // The messages count the arguments given against those expected, for both too few and
            // too many.
            Assert.Equal("wrong number of arguments: 0 given, 1 expected", errors[0]);
            Assert.Equal("wrong number of arguments: 2 given, 1 expected", errors[1]);
            // ActivityDataReq exposes no New, and calling it raises a Lua error that names the
            // class.
            Assert.Equal("NetManager.ActivityDataReq class does not have a constructor function", errors[2]);
            // Reading and writing an unbound member both end in the same message; only that ending
            // is compared.
            Assert.EndsWith("unknown member name Price", (string)errors[3]);
            Assert.EndsWith("unknown member name Price", (string)errors[4]);
            // NetCardBuy.New works with no argument above, and with one argument it fails to
            // match.
            Assert.Equal("invalid arguments to method: NetCardBuy.New", errors[5]);
            // Nothing was sent: a send would have queued its request (104).
            Assert.Null(ManagerHelper.GetNetManager().SocketClient.Receive());
        }
    }
}
