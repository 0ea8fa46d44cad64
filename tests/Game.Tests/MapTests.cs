/*
 * Checks the chapter map built by MapManager.InitMaps: ChapterMap children under a scroll view
 * around the player's progress, the scroll to the current chapter, and a DupNowTag copy on the
 * current level, plus unlocks and chapter swaps after a drag. The constructor starts the game,
 * registers the LevelUnlockAnim and DupNowTag prefabs under the Prefabs path of Resources, and
 * wires an inactive MapView with its panel, scroll view and MapManager before activating it. Each
 * test then sets the player's progress or a SceneShardData value before calling InitMaps.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MapTests : GameTest
    {
        UIScrollView m_View;
        MapManager m_Map;
        PlayerInfo m_Player;
        /// <summary>
        /// Set by the battle callback to the id of the clicked level.
        /// </summary>
        int m_Battle;

        public MapTests()
        {
            StartUp();
            Prefab("LevelUnlockAnim").AddComponent<LevelUnlockAnim>();
            DupNowTag tag = Prefab("DupNowTag").AddComponent<DupNowTag>();
            tag.normalTag = new GameObject("Normal");
            tag.bossTag = new GameObject("Boss");
            tag.normalTag.transform.SetParent(tag.transform);
            tag.bossTag.transform.SetParent(tag.transform);
            GameObject go = new GameObject("MapView");
            // The view is filled while inactive and activated last, so the manager finds its view
            // and callback already set.
            go.SetActive(false);
            go.AddComponent<UIPanel>();
            m_View = go.AddComponent<UIScrollView>();
            m_Map = go.AddComponent<MapManager>();
            m_Map.mapView = m_View;
            m_Map.battleCallback = id => m_Battle = id;
            go.SetActive(true);
            m_Player = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        }

        static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            // Kept inactive as a prefab; the map's copies carry the (Clone) suffix that the
            // lookups below use.
            go.SetActive(false);
            Resources.Add("Prefabs/" + name, go);
            return go;
        }

        List<ChapterMap> Maps()
        {
            // The children are sorted by chapter, so list indices follow chapter order.
            return Enumerable.Range(0, m_View.transform.childCount).Select(i => m_View.transform.GetChild(i).GetComponent<ChapterMap>()).OrderBy(m => m.chapter).ToList();
        }

        DupNowTag Tag()
        {
            // The tag is found as a DupNowTag(Clone) child of a level node; only the first match
            // counts.
            return Maps().SelectMany(m => m.levelNodes).Select(n => n.transform.Find("DupNowTag(Clone)")).First(t => t != null).GetComponent<DupNowTag>();
        }

        int TaggedLevel()
        {
            return Tag().transform.parent.GetComponent<LevelNode>().GetCopiesId();
        }

        void AssertScrolledTo(float x)
        {
            // The panel's clip offset and the view's x move with opposite signs, so both are
            // checked for each scroll.
            Assert.Equal(x, m_View.GetComponent<UIPanel>().clipOffset.x);
            Assert.Equal(-x, m_View.transform.localPosition.x);
        }

        [Fact]
        public void MapLoadsChaptersAroundTheCurrentLevelAndTagsIt()
        {
            // With DupNow 5, chapters 1 to 3 load, the view rests at 1136 on chapter 2, and level
            // 5 gets the normal tag.
            m_Player.DupNow = 5;
            m_Map.InitMaps(1);
            Assert.Equal(new[] { 1, 2, 3 }, Maps().Select(m => m.chapter));
            AssertScrolledTo(1136);
            Assert.Equal(2, m_Map.GetCurChapter());
            Assert.Equal(5, TaggedLevel());
            Assert.True(Tag().gameObject.activeSelf && Tag().normalTag.activeSelf && !Tag().bossTag.activeSelf);
            Maps()[1].FindLevelNode(5).gameObject.SendMessage("OnClick");
            Assert.Equal(5, m_Battle);

            // At DupNow 0 only chapters 1 and 2 load, the view stays at 0, and the tag goes on
            // level 1.
            m_Player.DupNow = 0;
            m_Map.InitMaps(1);
            Assert.Equal(new[] { 1, 2 }, Maps().Select(m => m.chapter));
            AssertScrolledTo(0);
            Assert.Equal(1, TaggedLevel());
        }

        [Fact]
        public void PendingUnlockOpensTheLevelAndSpringsToIt()
        {
            m_Player.DupNow = 3;
            // unlockCopiesId holds a level to unlock when the map opens; InitMaps uses it and sets
            // it back to 0.
            SceneShardData.GetInstance().SetInt("unlockCopiesId", 4);
            m_Map.InitMaps(1);
            ChapterMap chapter2 = Maps()[1];
            Assert.False(chapter2.cloudMask.activeSelf);
            Assert.True(chapter2.FindLevelNode(4).unlockState);
            Assert.Equal(0, SceneShardData.GetInstance().GetInt("unlockCopiesId"));
            // The scroll to the unlocked level runs over frames and ends at 852, and the unlock
            // animation is gone by then.
            Frames(20);
            AssertScrolledTo(852);
            Assert.Equal(4, TaggedLevel());
            Assert.Null(chapter2.FindLevelNode(4).transform.Find("LevelUnlockAnim(Clone)"));
        }

        [Fact]
        public void DragToTheRightEndLoadsTheNextChapterAndDropsTheFirst()
        {
            m_Player.DupNow = 5;
            m_Map.InitMaps(1);
            // Moving the view to 2272 and finishing the drag loads chapter 4 and drops chapter 1 a
            // frame later.
            m_View.transform.localPosition = new Vector3(-2272, 0, 0);
            m_View.GetComponent<UIPanel>().clipOffset = new Vector2(2272, 0);
            m_View.onDragFinished();
            Frames(1);
            Assert.Equal(new[] { 2, 3, 4 }, Maps().Select(m => m.chapter));

            // Back at 1136, the same drag end loads chapter 1 again and drops chapter 4.
            m_View.transform.localPosition = new Vector3(-1136, 0, 0);
            m_View.GetComponent<UIPanel>().clipOffset = new Vector2(1136, 0);
            m_View.onDragFinished();
            Frames(1);
            Assert.Equal(new[] { 1, 2, 3 }, Maps().Select(m => m.chapter));
            // UnlockLevel(3) scrolls over the frames to that level at 284.
            m_Map.UnlockLevel(3);
            Frames(20);
            AssertScrolledTo(284);
        }

        [Fact]
        public void MapProgressTakesAJumpOnceElseFirstLevelOrProgressCapped()
        {
            // InstanceGoto names a level to jump to once: it is tagged and then reset to 0, so the
            // next map, of type 2, tags its first level, 20001.
            SceneShardData.GetInstance().SetInt("InstanceGoto", 20005);
            m_Map.InitMaps(1);
            Assert.Equal(20005, TaggedLevel());
            Assert.Equal(0, SceneShardData.GetInstance().GetInt("InstanceGoto"));

            m_Map.InitMaps(2);
            Assert.Equal(20001, TaggedLevel());

            // Progress far past the last level is capped: type 1 tags 12, and types 2 and 3 tag
            // type × 10000 + 12, so 20012 and 30012, each scrolled to 3408 with the boss tag
            // shown.
            m_Player.DupNow = 99;
            m_Player.DiffProgress = 20099;
            m_Player.SuperProgress = 30099;
            foreach (int type in new[] { 1, 2, 3 })
            {
                m_Map.InitMaps(type);
                Assert.Equal(type == 1 ? 12 : type * 10000 + 12, TaggedLevel());
                AssertScrolledTo(3408);
                Assert.True(Tag().bossTag.activeSelf);
            }
        }
    }

    public class LayoutTests : GameTest
    {
        static Transform View()
        {
            // Content and Price labels and an Icon sprite, all at (5, 10, 0), are built inactive,
            // LCustomBase is added before activation, and one frame then runs so the layout is
            // applied.
            GameObject go = new GameObject("BuyLotteryTipView");
            go.SetActive(false);
            foreach (string child in new[] { "Content", "Icon", "Price" })
            {
                GameObject c = new GameObject(child);
                c.transform.SetParent(go.transform);
                c.transform.localPosition = new Vector3(5, 10, 0);
                if (child == "Icon")
                    c.AddComponent<UISprite>();
                else
                    c.AddComponent<UILabel>();
            }
            go.AddComponent<LCustomBase>();
            go.SetActive(true);
            Frames(1);
            return go.transform;
        }

        [Fact]
        public void OtherLanguageOverridesNamedChildrenAndDefaultChangesNothing()
        {
            // In English the named children take overrides: font size 18, icon width 120, and
            // Price moved to y -40.
            StartUp();
            ConfigManager.language = ConfigManager.LanguageType.English;
            Transform view = View();
            Assert.Equal(18, view.Find("Content").GetComponent<UILabel>().fontSize);
            Assert.Equal(120, view.Find("Icon").GetComponent<UISprite>().width);
            Assert.Equal(new Vector3(5, -40, 0), view.Find("Price").localPosition);

            // In Chinese nothing is overridden: the values read 16 and 100, and the position is as
            // built.
            ConfigManager.language = ConfigManager.LanguageType.Chinese;
            view = View();
            Assert.Equal(16, view.Find("Content").GetComponent<UILabel>().fontSize);
            Assert.Equal(100, view.Find("Icon").GetComponent<UISprite>().width);
            Assert.Equal(new Vector3(5, 10, 0), view.Find("Price").localPosition);
        }
    }
}
