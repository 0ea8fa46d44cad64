/*
 * Calls LuaHelper functions from Lua scripts loaded through LuaBindingTests.Load, with the helper
 * table as H, and checks their results and the game state they change. Each test first loads its
 * script, which starts the game, then sets from C# any state the script reads, then calls it. Lua
 * numbers come back as doubles and C# objects as themselves, so expectations mix values such as
 * 6.0 with lists and components. None of these tests logs in: the helpers act on player data,
 * files, scene objects and tables set up here.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Fight;
using LuaFramework;
using LuaFramework.Manager;
using LuaInterface;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LuaHelperTests : GameTest
    {
        // The game started to its Lua code and the script loaded there, the helper table as H.
        static LuaFunction Script(string script)
        {
            // The helper line ends in a newline so the given script begins on a line of its own.
            return LuaBindingTests.Load("local H = LuaFramework.LuaHelper\n" + script);
        }

        static PlayerInfo Info()
        {
            return ManagerHelper.GetGameDataManager().GetPlayerInfo();
        }

        [Fact]
        public void TextAndTimeFollowTheFormatsAndTheWordTables()
        {
            // Times are in seconds. 3725 is 1 h 2 min 5 s, giving 01:02:05. 176525 is two days of
            // 86400 plus the same 3725, so the day count comes before the clock. 90061 is 86400 +
            // 3600 + 60 + 1, and GetCountDown shows days, hours and minutes without the second.
            object[] r = Script(@"return H.getStringLength('ab中文'), H.getStringLength(''), H.TimeToString(3725), H.TimeToString(176525),
                H.GetCountDown(90061), H.DateToString(3725), H.ShieldWords('you Shit, GM'),
                H.isNotError('Hero_勇者1'), H.isNotError('a b'), H.isNotError('mygm')").Call();

            // DateToString reads its argument as Unix seconds and gives the local time of day, so
            // the expected text is made the same way to hold in any time zone.
            string clock = DateTimeOffset.FromUnixTimeSeconds(3725).LocalDateTime.ToString("HH:mm:ss");
            // ShieldWords replaces each matched word with as many asterisks as it has letters;
            // isNotError accepts the mix of letters, digits, underscore and Chinese here and
            // refuses both the space and mygm.
            Assert.Equal(new object[] { 6.0, 0.0, "01:02:05", "2天01:02:05", "1天1时1分", clock, "you ****, **", true, false, false }, r);
        }

        [Fact]
        public void CostCheckTakesDiamondsOrGoldAndOpensTheBoxWhenShort()
        {
            // Type 2 is checked against diamonds and 3 against gold. The result is true while the
            // balance covers the cost (50 of 50, 100 of 100) and false one above it.
            LuaFunction script = Script(@"return H.isNotCostEnough(2, 50), H.isNotCostEnough(3, 100), CtrlManager.last,
                H.isNotCostEnough(2, 51), CtrlManager.last, H.isNotCostEnough(3, 101), CtrlManager.last");
            // Set after loading, which starts the game, and before the call that reads them.
            Info().Diamond = 50;
            Info().Gold = 100;

            // CtrlManager.last holds the last controller made, as module, name and argument. It
            // stays nil after the passing checks and names CostNotEnoughMessageBox with the cost
            // type after each failure.
            Assert.Equal(new object[] { true, true, null, false, "Shared CostNotEnoughMessageBox 2", false, "Shared CostNotEnoughMessageBox 3" },
                script.Call());
        }

        [Fact]
        public void ShopOrdersAreKeptOnceEachInThePlayersFileAndRemoved()
        {
            LuaFunction script = Script(@"H.SaveShopOrders('A1', '0.5') H.SaveShopOrders('B2', '1') H.SaveShopOrders('A1', '0.9')
                local all, first = H.GetShopOrders(), H.GetOneShopOrder()
                H.RemoveShopOrder('A1')
                return all, first, H.GetShopOrders(), H.GetOneShopOrder()");
            // The server id and the player id name the orders file, 7_42.txt here.
            Info().ServerId = 7;
            Info().Id = 42;

            // The second save of A1 is ignored, so each order id is kept once with its first
            // value. Orders read as id,value pairs joined by ;, and GetOneShopOrder gives the
            // first; after A1 is removed, B2 is both the whole list and the first.
            Assert.Equal(new object[] { "A1,0.5;B2,1", "A1,0.5", "B2,1", "B2,1" }, script.Call());
            // The file holds the same text GetShopOrders returns after the removal.
            Assert.Equal("B2,1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "7_42.txt")));
        }

        [Fact]
        public void CardReviewShopGivesTheCollectedItemsAndTakesTheAnswersCurrencies()
        {
            // Two items are collected before the first purchase and none before the second;
            // UIHelper.shown is read after each to see which items that purchase showed.
            LuaFunction script = Script(@"local diamonds, gold = ...
                H.CardShopCommonItem(diamonds) H.CardShopCommonItem(gold)
                local buy = NetCardBuy.New()
                buy.Diamond, buy.Gold = 70, 900
                H.DealWithCardReviewShop(buy, 3)
                local shown = UIHelper.shown
                H.DealWithCardReviewShop(NetCardBuy.New(), 3)
                return shown, UIHelper.shown");
            CommonItem diamonds = new CommonItem { Type = 2, Num = 30 };
            CommonItem gold = new CommonItem { Type = 3, Num = 20 };

            object[] r = script.Call(diamonds, gold);

            // The first purchase shows the two collected items in the order they were added.
            Assert.Equal(new[] { diamonds, gold }, (List<CommonItem>)r[0]);
            // The second purchase had no items collected: the list was cleared.
            Assert.Empty((List<CommonItem>)r[1]);
            Assert.Empty(PlayerDataManager.GetInstance().CardReviewShopData.Value);
            // Both currencies end at 0 after the second answer, a new NetCardBuy with none set.
            Assert.Equal(new[] { 0, 0 }, new[] { Info().Diamond, Info().Gold });
        }

        [Fact]
        public void ScriptSetsTeamsAndRunsTheBattle()
        {
            // The script builds the local team from the soldiers applied below, then adds and
            // swaps soldiers, creates a soldier on each side, changes soldier 101's attributes,
            // sets food and cooldowns, names the battle, changes the time scale, pauses and
            // settles the battle as won. Each local is read at its point in that order.
            LuaFunction script = Script(@"local soldier = ...
                H.SetFightPlayerSoldier({1, 0, 0, 0, 0, 2})
                H.AddFightSoldierToTeam(3)
                local alone = H.GetLeftRightSoldier(0)
                H.ProduceSoldier(1)
                H.FightSoldierChangeTeam(0)
                local barrack = H.GetBattleSoldier(0)
                H.CreateBattleSoldier(soldier) H.CreateOtherBattleSoldier(soldier)
                H.ChangeSoldierAttribute(101, {500, 60, 2, 0.1})
                H.ClearBattleTowerCD() H.ReadyBattleFoodUpgrade() H.SetPlayerFood(5) H.SetPlayerFood(3)
                H.FightDataManagerSetBattle('1-3')
                H.SetTimeScale(2)
                local scale = H.GetTimeScale()
                H.BattlePause()
                local paused = H.GetTimeScale()
                H.BattleSettleMent(true)
                return alone, H.GetLeftRightSoldier(0), H.GetLeftRightSoldier(1), barrack, H.GetBattleName(), scale, paused");
            // Three owned soldiers, ids 101 to 103 with keyIds 1 to 3, are applied as player data
            // for the team calls to refer to.
            PlayerDataManager.GetInstance().Apply(JsonDocument.Parse(
                "{\"soldiers\":[{\"id\":101,\"keyId\":1},{\"id\":102,\"keyId\":2},{\"id\":103,\"keyId\":3}]}").RootElement);
            // The battle object is filled while inactive and activated only after its controller,
            // barrack, pause button and FightMain are in place, since Unity runs Awake on
            // activation.
            GameObject battle = new GameObject("Battle");
            battle.SetActive(false);
            BattleUIController ui = battle.AddComponent<BattleUIController>();
            ui.m_BarrackList.Add(battle.AddComponent<ProduceSoldierFrame>());
            ui.m_Pause = battle.AddComponent<PauseButton>();
            FightMain main = battle.AddComponent<FightMain>();
            battle.SetActive(true);
            // A non-zero tower cooldown lets the assertion below show that ClearBattleTowerCD set
            // it to 0.
            LocalPlayer.Instance.m_TowerSkillCD = 10;

            // The soldier created with id 101 is the one the script puts on both sides.
            object[] r = script.Call(PlayerSoldier.Create(101, 1));

            // GetLeftRightSoldier(0) was false before ProduceSoldier and FightSoldierChangeTeam,
            // and it is true for both sides at the end.
            Assert.Equal(new object[] { false, true, true }, r[..3]);
            // GetBattleSoldier(0) returned the barrack's soldier, id 102.
            Assert.Equal(102, ((BattleSoldier)r[3]).Id);
            // The time scale reads 2 after SetTimeScale(2) and 0 once BattlePause has run.
            Assert.Equal(new object[] { "1-3", 2.0, 0.0 }, r[4..]);
            List<BattleSoldier> mine = LocalPlayer.Instance.m_SoldierList;
            Assert.Equal(new[] { 103, 101 }, mine.ConvertAll(s => s.BaseData.Id));
            // ChangeSoldierAttribute(101, ...) changed the entry with id 101: HP, Atk, MoveSpeed
            // and Dodge take the table's four values in that order.
            Assert.Equal(new[] { 500f, 60f, 2f, 0.1f }, new[] { mine[1].HP, mine[1].Atk, mine[1].MoveSpeed, mine[1].Dodge });
            // CreateOtherBattleSoldier placed its soldier in the opponent's list, on the right
            // camp.
            Assert.Equal(Camp.Right, OpponentPlayer.Instance.m_SoldierList[0].camp);
            // After SetPlayerFood(5) and then SetPlayerFood(3), the food reads 5; the tower
            // cooldown is cleared and ReadyBattleFoodUpgrade has set the ready flag.
            Assert.Equal(new object[] { 5f, 0f, true }, new object[] { LocalPlayer.Instance.Food, LocalPlayer.Instance.m_TowerSkillCD, LocalPlayer.Instance.m_UpgradeFoodReady });
            // Settling with true ends the fight as a left win and puts the time scale back to 1
            // after the pause.
            Assert.True(main.isEnd && main.leftWin && Time.timeScale == 1);
        }

        [Fact]
        public void ScriptReadsThePlayersDataAndTheTables()
        {
            LuaFunction script = Script(@"return H.GetPowerNextTime(), H.GetSpPowerNextTime(), H.CheckNew('Activity'), H.CheckNew('Task'),
                H.CheckNew('Mail'), H.CheckNew('Friend'), H.GetCopiesItemData(1), H.IsSystemOpenWithForlua(2), H.IsSystemOpenWithForlua(3),
                H.IsSystemOpenWithForlua(99), H.GetAwaitSoldierId(1), H.GetAwaitSoldierId(2), H.GetCurScene()");
            // Level 12 and the version values drive CheckNew and the system checks; soldier 102 is
            // in team 1 and 101 in none.
            PlayerDataManager.GetInstance().Apply(JsonDocument.Parse(@"{""player"":{""Level"":12},
                ""VersionData"":{""activityVersion"":0,""taskVersion"":2,""mailVersion"":1},
                ""soldiers"":[{""id"":101,""keyId"":1},{""id"":102,""keyId"":2,""teams"":[1]}]}").RootElement);
            // Both recovery timers are started before the frames, so their countdowns advance.
            PowRecover.Instance.StartPowRecoverTimer();
            ArenaPowRecover.GetPowRecover().StartPowRecoverTimer();
            // Three frames of ten seconds each leave 270 of the 300 seconds both timers count
            // from.
            Frames(3, 10);

            object[] r = script.Call();

            // CheckNew is true for task version 2 and mail version 1. It is false for activity
            // version 0 and for Friend, which has no version here.
            Assert.Equal(new object[] { 270.0, 270.0, false, true, true, false }, r[..6]);
            // The item data for copy 1 comes from the tables, with ids 1, 2 and 4.
            Assert.Equal(new[] { 1, 2, 4 }, ((List<CopiesItem>)r[6]).ConvertAll(item => item.Id));
            // At level 12, system 2 is open and 3 is not, while 99 reports open. GetAwaitSoldierId
            // gives 101 for 1 and -1 for 2, and GetCurScene gives the login scene that Load waited
            // for.
            Assert.Equal(new object[] { true, false, true, 101.0, -1.0, GameScene.Login }, r[7..]);
            // The refused system 3 opened a message box with its level requirement.
            Assert.Equal("20级开放", GameObject.Find("UIMessageBox").GetComponent<UIMessageBox>().contentLabel.text);
        }

        [Fact]
        public void EngineHelpersCallTheScriptsFunctions()
        {
            // clicks, events, json, bytes, acted and clicked are Lua globals, so the returned
            // closure can still read them after the C# side fires each callback.
            LuaFunction script = Script(@"local go, mat, anim = ...
                clicks, events = 0, {}
                H.AddButtonLisenter(go, function() clicks = clicks + 1 end)
                local listener = H.RegisterFixedEventListener('lua_test', function(name, ev) events[#events + 1] = name end)
                H.OnJsonCallFunc('{}', function(s) json = s end)
                H.OnCallLuaFunc('a\0b', function(b) bytes = #b end)
                H.SetCameraCullingMask({'UI', 'Water'}) H.SetCameraEventReceiverMask({'UI', 'Water'})
                H.DelCameraEventReceiver('UI') H.AddCameraEventReceiver('Default')
                H.ChangeShader(mat, 'Spine/Skeleton') H.CloneSoldierAnimation(anim)
                H.SetTextureState(true) H.ClearCameraChildObj()
                return H.Action(function() acted = true end), H.VoidDelegate(function(o) clicked = o end),
                    function() H.RemoveEventListener(listener) return clicks, #events, json, bytes, acted, clicked end,
                    H.AddLuaDragBehaviour(go), H.GetParentLuaBehaviour(go), H.GetType('LuaFramework.LuaHelper'), H.GetDBDataManager()");
            // The view holds a LuaBehaviour and the button is its child, which is how
            // GetParentLuaBehaviour finds it from the button.
            GameObject root = new GameObject("View");
            LuaBehaviour view = root.AddComponent<LuaBehaviour>();
            GameObject go = new GameObject("Button");
            go.transform.SetParent(root.transform);
            // A UICamera with a Dialog child and a PublicGameObject with a texture give
            // ClearCameraChildObj and SetTextureState something to act on.
            Transform camera = new GameObject("UICamera").transform;
            camera.gameObject.AddComponent<Camera>();
            camera.gameObject.AddComponent<UICamera>();
            new GameObject("Dialog").transform.SetParent(camera);
            GameObject texture = new GameObject("Texture");
            new GameObject("Public").AddComponent<PublicGameObject>().textureObj = texture;
            // The material is shared through the atlas, so the copy made for the soldier can be
            // told apart from it.
            Material mat = new Material();
            AtlasAsset atlas = new AtlasAsset { materials = new[] { mat } };
            SkeletonAnimation anim = new GameObject("Soldier").AddComponent<SkeletonAnimation>();
            anim.skeletonDataAsset = new SkeletonDataAsset { atlasAsset = atlas };

            object[] r = script.Call(go, mat, anim);
            ((Action)r[0])();
            ((UIEventListener.VoidDelegate)r[1])(go);
            go.SendMessage("OnClick");
            go.SendMessage("OnClick");
            // The event is dispatched once before the closure removes the listener and once after,
            // and the count stays at 1.
            EventDispatcher.GetInstance().DispatchEvent(new EventCustom("lua_test"));
            object[] state = ((LuaFunction)r[2]).Call();
            EventDispatcher.GetInstance().DispatchEvent(new EventCustom("lua_test"));
            Frames(1);

            // bytes is 3 for 'a\0b', so the zero byte in the middle reaches the function.
            Assert.Equal(new object[] { 1.0, 1.0, "{}", 3.0, true, go }, state);
            Assert.Null(go.GetComponent<ButtonLisenter>());
            Assert.Equal(1.0, ((LuaFunction)r[2]).Call()[1]);
            Assert.Equal(new object[] { go.GetComponent<LuaDragBehaviour>(), view, typeof(LuaHelper), ManagerHelper.GetDBDataManager() }, r[3..]);
            // SetCameraCullingMask sets the main camera's mask from the layer names.
            Assert.Equal(LayerMask.GetMask("UI", "Water"), UICamera.mainCamera.cullingMask);
            // The receiver mask starts as UI and Water; DelCameraEventReceiver drops UI and
            // AddCameraEventReceiver adds Default.
            Assert.Equal(LayerMask.GetMask("Water", "Default"), (int)camera.GetComponent<UICamera>().eventReceiverMask);
            // ClearCameraChildObj removed the Dialog child.
            Assert.Equal(0, camera.childCount);
            Assert.False(texture.activeSelf);
            Assert.Equal("Spine/Skeleton", mat.shader.name);
            // The soldier draws with its own copy of the material, tinted white; the shared one is untouched.
            Material copy = anim.skeletonDataAsset.atlasAsset.materials[0];
            Assert.True(copy != mat && atlas.materials[0] == mat && copy.GetColor("_TintColor").Equals(Color.white));
        }

        [Fact]
        public void TimerCallsItsFunctionUntilDestroyedAndControllersAreMadeInLua()
        {
            // The first function counts ticks; the second returns the count and the last
            // controller made.
            object[] r = Script("ticks = 0 return function() ticks = ticks + 1 end, function() return ticks, CtrlManager.last end").Call();
            TimerBehaviour timer = TimerBehaviour.Create((LuaFunction)r[0]);

            // The two updates count and the one after TimerDestory does not, giving 2.
            timer.TimerUpdate();
            timer.TimerUpdate();
            timer.TimerDestory();
            timer.TimerUpdate();
            ManagerHelper.GetControlManager().CreateCtrl("Shared", "Tip", 3);

            Assert.Equal(new object[] { 2.0, "Shared Tip 3" }, ((LuaFunction)r[1]).Call());
            // The GameManager component is the behaviour GetLuaBehaviour exposes once Load has
            // run.
            Assert.Same(GameObject.Find("GameManager").GetComponent<GameManager>(), GetLuaBehaviour.LuaInstance);
        }
    }
}
