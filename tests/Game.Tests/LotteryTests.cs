/*
 * Drives the lottery screens against an in-process Server.Connector. The constructor starts the
 * managers and loads the CtrlManager and UIHelper Lua scripts, whose last and shown values the
 * tests read back; LogIn connects as a new player when a test needs server answers. Widgets are
 * built by hand: Child makes named GameObjects, Wire fills every empty public GameObject or widget
 * field with a child, and Node assembles a LotteryNode. Dispose stops any connector before the
 * base cleanup deletes the save folder.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LuaFramework;
using LuaInterface;
using Server;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class LotteryTests : GameTest
    {
        /// <summary>
        /// Set only by LogIn, so it stays null in tests that never connect.
        /// </summary>
        Connector m_Connector;
        PlayerInfo m_Player;
        LuaScriptMgr m_Lua;

        public LotteryTests()
        {
            StartUp();
            m_Lua = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            m_Lua.DoFile("Controller/CtrlManager");
            m_Lua.DoFile("Logic/UIHelper");
            Localization.language = "English";
            m_Player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        }

        public override void Dispose()
        {
            m_Connector?.Stop();
            base.Dispose();
        }

        // Enters the connector as a new player (100 diamonds, 1000 gold, 2 soldiers).
        void LogIn()
        {
            // A free port for each test keeps connectors from colliding.
            int port = NetworkLoginTests.FreePort();
            m_Connector = new Connector(port);
            m_Connector.Start();
            ManagerHelper.GetNetManager().ConnectGameServer("guid", "127.0.0.1", port);
            NetManager.LoginDataQuickReq.SendRequestQucikLogin("guid");
            // The new player's two soldiers arriving marks the login as complete.
            RunUntil(() => PlayerDataManager.GetInstance().GetPlayerSoldiers().Count == 2);
        }

        object Lua(string expression)
        {
            // Lua's load compiles "return expr" into a function, and calling it yields the
            // expression's first value.
            return ((LuaFunction)m_Lua.CallLuaFunction("load", "return " + expression)[0]).Call()[0];
        }

        // Closes the message box (waited for if asked) and gives its text.
        static string TakeBox(bool wait = false)
        {
            // Without wait the condition holds at once, so no frame runs and a missing box gives
            // null.
            RunUntil(() => !wait || GameObject.Find("UIMessageBox") != null);
            GameObject box = GameObject.Find("UIMessageBox");
            string text = box?.GetComponent<UIMessageBox>().contentLabel.text;
            // Destroying the box at once means a later TakeBox cannot find this one again.
            Object.DestroyImmediate(box);
            return text;
        }

        static LotteryBaseDB Row(int id)
        {
            return ManagerHelper.GetDBDataManager().GetLotteryBase(id);
        }

        static GameObject Child(GameObject parent, string name, bool active = true)
        {
            GameObject go = new GameObject(name);
            // A null parent leaves the object at the scene root.
            go.transform.SetParent(parent?.transform);
            go.SetActive(active);
            return go;
        }

        // Gives each unset public GameObject or widget field a child of the field's name.
        static T Wire<T>(T b) where T : MonoBehaviour
        {
            // Only fields still null are filled, so fields set beforehand are kept. For example,
            // an unset UILabel field descLabel gets a child "descLabel" carrying a UILabel.
            foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(b) == null && (f.FieldType == typeof(GameObject) || f.FieldType.IsSubclassOf(typeof(UIWidget)))))
            {
                GameObject go = Child(b.gameObject, f.Name);
                f.SetValue(b, f.FieldType == typeof(GameObject) ? go : go.AddComponent(f.FieldType));
            }
            return b;
        }

        // A draw's node as the panel holds it, with no disabled button unless the test gives one.
        static LotteryNode Node(GameObject row, int id)
        {
            LotteryNode n = Child(row, "Node" + id).AddComponent<LotteryNode>();
            n.m_LotteryId = id;
            // PreviewBut is made before Wire so that the preview test can find it by path.
            Child(n.gameObject, "PreviewBut");
            Wire(n).m_DisableButton = null;
            return n;
        }

        [Fact]
        public void LotteryScreenShowsOpenDrawsInOrderAndADrawOpensTheResult()
        {
            LogIn();
            GameObject root = Child(null, "LotteryPanel", false);
            LotteryController c = Wire(root.AddComponent<LotteryController>());
            c.toggleSoldier = Child(root, "ToggleSoldier").AddComponent<ToggleController>();
            c.toggleSoldier.showList.Add(Child(root, "SoldierTab", false));
            // Soldier nodes are given out of order, and equip nodes sit under objEquip.
            c.m_LotterySoldierList = new[] { 2, 1, 6, 9, 5, 4, 3 }.Select(id => Node(root, id)).ToList();
            c.m_LotteryEquipList = new[] { 8, 7, 10 }.Select(id => Node(c.objEquip, id)).ToList();
            root.SetActive(true);
            Frames(1);
            List<LotteryNode> nodes = c.m_LotterySoldierList;
            // After one frame the lists hold only open draws, in display order: 4, 5, 2, 3 and
            // then 10, 8.
            Assert.Equal(new[] { 4, 5, 2, 3, 10, 8 }, nodes.Concat(c.m_LotteryEquipList).Select(n => n.m_LotteryId));
            // Soldier nodes are laid out 200 apart along x.
            Assert.Equal(new[] { 0f, 200f, 400f, 600f }, nodes.Select(n => n.transform.localPosition.x));
            // The unopened draws 1, 6 and 9 and the equip container no longer turn up, while the
            // soldier tab does.
            Assert.Equal(new[] { false, false, false, false, true }, new[] { "Node1", "Node6", "Node9", "objEquip", "SoldierTab" }.Select(name => GameObject.Find(name) != null));
            // The diamond draw's hint shows while the player has a super draw left.
            Assert.True(nodes[0].descLabel.gameObject.activeSelf);
            // nodes[2] is draw 2, the gold draw: 5 of 5 left and free.
            LotteryNode gold = nodes[2];
            Assert.Equal(new[] { " 5/5", "Free", "Gold Summon", "A rare soldier for sure", "Free" },
                new[] { gold.m_RemainTimes.text, gold.m_CostNumber.text, gold.labelName.text, gold.descLabel.text, nodes[0].m_CostNumber.text });

            nodes[0].transform.Find("PreviewBut").gameObject.SendMessage("OnClick");
            // The preview opens through Lua with 0 and the draw id 4.
            Assert.Equal("Lottery LotteryPreView 0 4", Lua("CtrlManager.last"));
            c.OnReturnButtonClick();
            // The test waits for activityVersion to reach 1 before drawing.
            RunUntil(() => PlayerDataManager.GetInstance().VersionData.Value.activityVersion == 1);

            // The client thinks it can pay 500 diamonds; the server (100 held) refuses.
            m_Player.Diamond = 1000;
            // nodes[1] is draw 5; the client check passes with 1000, so the refusal shown comes
            // from the server.
            nodes[1].m_Button.SendMessage("OnClick");
            Assert.Equal("Not enough currency for this draw", TakeBox(true));

            nodes[0].m_Button.SendMessage("OnClick");
            // isFree clears as soon as the free super draw is sent.
            Assert.False(nodes[0].BaseData.isFree);
            RunUntil(() => Application.loadedLevelName == GameScene.LotteryResult);
            Assert.Equal(3, PlayerDataManager.GetInstance().GetPlayerSoldiers().Count);
            // The super draw moves SDiamondCount to 1 and SoldierSuperCount to 0.
            Assert.Equal(new[] { 1, 0 }, new[] { ManagerHelper.GetGameDataManager().GetLotteryTimeData().SDiamondCount,
                ManagerHelper.GetGameDataManager().GetLotteryTimeData().SoldierSuperCount });
            GameObject row = Child(null, "Row", false);
            LotteryNode used = Node(row, 4);
            row.SetActive(true);
            Frames(1);
            // A node for draw 4 built after the super draw is used now hides the hint shown
            // earlier.
            Assert.False(used.descLabel.gameObject.activeSelf);
        }

        [Fact]
        public void NodesCountDownToTheFreeDrawAndShowDrawsLeft()
        {
            PlayerDataManager.GetInstance().SetServerTime(100000);
            LotteryTimeData t = ManagerHelper.GetGameDataManager().GetLotteryTimeData();
            t.SGoldCount = 1;
            // The last gold draw was 100 s before the server time; 500 s remain, shown as
            // 00:08:20, and one draw used leaves 4/5.
            t.SGoldTime = 100000 - 100;
            // Five friend draws used today leave draw 1 at 0/5, shown in red.
            t.SoldierFriendTime = 5;
            GameObject root = Child(null, "Row", false);
            LotteryNode[] n = new[] { 2, 1 }.Select(id => Node(root, id)).ToArray();
            n[1].m_DisableButton = Child(n[1].gameObject, "Disable", false);
            root.SetActive(true);
            // A delta of 0 keeps the clock still for the first reading.
            Frames(1, 0f);
            Assert.Equal(new[] { "Free in 00:08:20", "100", " 4/5", " [FF0000]0[FFFFFF]/5" },
                new[] { n[0].countDownLabel.text, n[0].m_CostNumber.text, n[0].m_RemainTimes.text, n[1].m_RemainTimes.text });
            Assert.False(n[0].BaseData.isFree || n[1].m_Button.activeSelf);
            // With no draws left, draw 1's button is hidden and its disable button shows.
            Assert.True(n[1].m_DisableButton.activeSelf);
            // Six frames of 100 make 600, more than the 500 left, so the gold draw turns free and
            // the countdown hides.
            Frames(6, 100f);
            Assert.Equal("Free", n[0].m_CostNumber.text);
            Assert.True(n[0].BaseData.isFree && !n[0].countDownLabel.gameObject.activeSelf);
        }

        [Fact]
        public void DrawRefusedOverTheCapTheDailyLimitOrShortCurrencyElseSent()
        {
            LogIn();
            // Count index 0, the single draw.
            void Check(LotteryBaseDB row) => LotteryController.LotteryCheck(row, 0);
            List<int> answers = new List<int>();
            // ErrCode answers count only the requests that actually reached the server.
            EventDispatcher.GetInstance().RegisterNetEventListener("connector.lotteryHandler.lottery", ev => answers.Add(ev.GetInt("ErrCode")));
            List<PlayerSoldier> soldiers = PlayerDataManager.GetInstance().GetPlayerSoldiers();
            // Copies of the first soldier fill the list so that draw 3 is refused locally.
            soldiers.AddRange(Enumerable.Repeat(soldiers[0], 239));
            Check(Row(3));
            Assert.Equal("You have 250 soldiers: no room for more", TakeBox());
            // Removes the 239 copies, leaving the two real soldiers.
            soldiers.RemoveRange(2, 239);
            ManagerHelper.GetGameDataManager().GetLotteryTimeData().SoldierFriendTime = 5;
            Check(Row(1));
            Assert.Equal("No draws left today", TakeBox());
            Check(Row(5));
            // Draw 5 with 100 diamonds opens the shared cost box through Lua with 2.
            Assert.Equal("Shared CostNotEnoughMessageBox 2", Lua("CtrlManager.last"));
            // A running guide draws at once (the server refuses it).
            GuideHelpManager.GetInstance().currentId = 1;
            // This guide draw gives the first recorded answer, 306.
            Check(Row(5));
            GuideHelpManager.GetInstance().currentId = 0;

            LotteryBaseDB gold = Row(2);
            gold.isFree = true;
            m_Player.Gold = 0;
            Check(gold);
            // A free draw is sent even with 0 gold, and isFree clears at once.
            Assert.False(gold.isFree);
            Check(gold);
            // The second check is now a paid draw with no gold, so it opens the cost box with 3
            // and sends nothing.
            Assert.Equal("Shared CostNotEnoughMessageBox 3", Lua("CtrlManager.last"));
            RunUntil(() => answers.Count == 2);
            // Exactly two requests reached the server: the guide draw and the free gold draw.
            Assert.Equal(new[] { 306, -1 }, answers);
        }

        [Fact]
        public void ConfirmDialogShowsThePriceAndAnswersEitherButton()
        {
            // Create parents the dialog under this object's publicGameObj.
            Child(null, "PublicRoot").AddComponent<PublicGameObject>();
            GameObject prefab = Child(null, "BuyLotteryTipView", false);
            Wire(prefab.AddComponent<BuyLotteryConfirmTip>());
            // Create loads the dialog from this resource path.
            Resources.Add("Prefabs/BuyLotteryTipView", prefab);
            List<bool> answers = new List<bool>();
            BuyLotteryConfirmTip tip = BuyLotteryConfirmTip.Create(Row(5), 1, answers.Add);
            Assert.Same(PublicGameObject.publicGameObj.transform, tip.transform.parent);
            // Count index 1 gives the x10 price 450; index 0 below gives the single price 500.
            Assert.Equal(new[] { "Buy Diamond Summon x10?", "450", "MailReward_2" }, new[] { tip.contentLabel.text, tip.priceLabel.text, tip.sprite.spriteName });
            tip.OnConfirmButtonClick();
            tip = BuyLotteryConfirmTip.Create(Row(5), 0, answers.Add);
            Assert.Equal("500", tip.priceLabel.text);
            tip.OnCancelButtonClick();
            Frames(1);
            // One frame later both dialogs are gone from the public root.
            Assert.Equal(0, PublicGameObject.publicGameObj.transform.childCount);
            // Each button passes its answer once: true for confirm, false for cancel.
            Assert.Equal(new[] { true, false }, answers);
        }

        [Fact]
        public void EquipInfoShowsStarsAndAttributesUpToTheFirstUnused()
        {
            LotteryEquipInfo info = Wire(Child(null, "EquipInfo").AddComponent<LotteryEquipInfo>());
            // The star list starts empty; RefreshInfo fills it, with three active stars for
            // equipment 1.
            info.m_StartList = new List<GameObject>();
            UILabel[] labels = { info.m_AttName, info.m_AttNumber, info.m_AttName1, info.m_AttNumber1, info.m_AttName2, info.m_AttNumber2, info.m_AttDesc1 };
            info.RefreshInfo(1);
            Assert.Equal(3, info.m_StartList.Count(s => s.activeSelf));
            // Percentage attributes show two decimals, for example 12.50%.
            Assert.Equal(new[] { "Equipment_icon_1", "Iron Sword", "Attack", "120", "Critical", "12.50%", "Critical damage", "50.00%" },
                new[] { info.m_Sprite.spriteName, info.m_EquipName.text }.Concat(labels.Take(6).Select(l => l.text)));
            info.RefreshInfo(2);
            Assert.Equal(2, info.m_StartList.Count(s => s.activeSelf));
            // Equipment 2 has one attribute, so only the first name and value labels stay active
            // and the description hides too.
            Assert.Equal(new[] { true, true, false, false, false, false, false }, labels.Select(l => l.gameObject.activeSelf));
        }

        static Reword Slot(int day, int getR, int type, int id, int num)
        {
            Reword r = Wire(Child(null, "Day" + day).AddComponent<Reword>());
            // Type, id and count are passed both inside the RewardInfo and as arguments.
            r.Init(new RewardInfo { Day = day, GetR = getR, ItemType = type, ItemId = id, ItemNum = num }, type, id, num);
            return r;
        }

        [Fact]
        public void LoginRewardShowsItsKindAndClaimsOnceWithTheStampThenTheBox()
        {
            LogIn();
            int registered = 0;
            EventDispatcher.GetInstance().RegisterCustomEventListener("RegisterDay", ev => registered++);
            Reword soldier = Slot(2, 1, 5, 103, 1);
            Reword item = Slot(3, 0, 7, 1, 2);
            Reword day1 = Slot(1, 1, 2, 0, 50);
            // Type 5 shows a soldier with its body icon, quality back and name; type 7 shows an
            // item icon with an x-count; type 2 shows only the number.
            Assert.Equal(new[] { "SoldierBody_Icon", "mage_2", "Pokedex_pinji4", "Mage", "Item", "Item_1", "x2", "50" },
                new[] { soldier.mSprite.atlas.name, soldier.mSprite.spriteName, soldier.soldierBack.spriteName, soldier.txtName.text,
                    item.mSprite.atlas.name, item.mSprite.spriteName, item.mNumLabel.text, day1.txtNum.text });
            // Day 1 is reached, day 2 not (its click sends nothing), day 3 is taken.
            Assert.True(day1.selectedBack.activeSelf && !soldier.selectedBack.activeSelf && item.mReciviedAnim.activeSelf);
            soldier.OnBtnGetClick();
            day1.OnBtnGetClick();
            // The stamp plays as soon as the answer arrives.
            RunUntil(() => day1.mReciviedAnim.activeSelf);
            Assert.Equal(0, registered);
            Frames(6);
            // RegisterDay fires only after later frames, and only once.
            Assert.Equal(1, registered);
            CommonItem shown = ((List<CommonItem>)Lua("UIHelper.shown")).Single();
            // The one shown reward is 50 of type 2, and diamonds go from the new player's 100 to
            // 150.
            Assert.Equal((2, 0, 50, 150), (shown.Type, shown.KeyId, shown.Num, m_Player.Diamond));

            // The same day again: the server's error, and no stamp.
            Reword again = Slot(1, 1, 2, 0, 50);
            again.OnBtnGetClick();
            // Claiming the same day again brings the server's error as a message box.
            Assert.Equal("This reward has already been claimed", TakeBox(true));
            Frames(6);
            Assert.False(again.mReciviedAnim.activeSelf);
            // No stamp and no second RegisterDay follow the refusal.
            Assert.Equal(1, registered);
        }
    }
}
