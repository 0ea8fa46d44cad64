/*
 * Keeps a horizontally scrolling window of at most three chapter maps, each 1136 units wide and
 * placed at x = 1136 * (chapter - 1). InitMaps clears the view, picks the level to focus on with
 * GetMapProgress, builds the chapters around it, scrolls that level into view and plays either an
 * unlock or a jump animation. OnDragFinished slides the window: stopping on the rightmost or
 * leftmost cached chapter loads its neighbour and drops the chapter on the far side. Awake runs
 * Init first, so the list, drag callback and limits exist before InitMaps is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;

public class MapManager : MonoBehaviour
{
    public UIScrollView mapView;
    /// <summary>
    /// Upper bound on cached chapters, used both when building in InitMaps and when sliding in
    /// OnDragFinished.
    /// </summary>
    private const int cacheCount = 3;
    /// <summary>
    /// Highest chapter number; both values come from misc rows 23 and 24 in Init.
    /// </summary>
    private int copiesMax = -1;
    /// <summary>
    /// Used to clamp the per-difficulty part of a level id in GetMapProgress.
    /// </summary>
    private int copiesIdMax = -1;
    public LevelNode.BattleDelegate battleCallback;
    GameObject dupNowTag;
    /// <summary>
    /// Difficulty type 1, 2 or 3; set by InitMaps and overwritten by GetMapProgress when a pending
    /// level is consumed.
    /// </summary>
    int type;

    bool _created = false;

    //代表当前地图携带的一些数据
    List<ChapterMap> _listMaps;

    void Awake()
    {
        Init();
    }

    void Init()
    {
        _listMaps = new List<ChapterMap>();
        mapView.onDragFinished = OnDragFinished;
        copiesMax = SQLiteDataManager.GetInstance().GetMiscellData(23).Value;
        copiesIdMax = SQLiteDataManager.GetInstance().GetMiscellData(24).Value;
    }

    /// <summary>
    /// A pending "InstanceGoto" id wins and is reset to 0 so it is used once; it also switches type
    /// to that level's DupDiff. Otherwise ids follow the player's progress: plain ids for type 1,
    /// 20000 + n for type 2, 30000 + n for type 3. Example: DiffProgress 20015 with copiesIdMax 12
    /// gives 15 &gt; 12, so 20012 is returned. Any other type returns 0.
    /// </summary>
    int GetMapProgress()
    {
        if (SceneShardData.GetInstance().GetInt("InstanceGoto") > 0)
        {
            int _id = SceneShardData.GetInstance().GetInt("InstanceGoto");
            SceneShardData.GetInstance().SetInt("InstanceGoto", 0);
            CopiesDB copies = SQLiteDataManager.GetInstance().GetCopiesDBData(_id);
            type = copies.DupDiff;
            return _id;
        }
        PlayerInfo player_info = ManagerHelper.GetGameDataManager().GetPlayerInfo();

        if (type == 1)
        {
            if (player_info.DupNow == 0)
            {
                return 1;
            }
            else
            {
                if (player_info.DupNow > copiesIdMax)
                {
                    return copiesIdMax;
                }
                return player_info.DupNow;
            }
        }
        if (type == 2)
        {
            if (player_info.DiffProgress == 0)
            {
                return 20001;
            }
            else
            {
                if (player_info.DiffProgress % 10000 > copiesIdMax)
                {
                    return 20000 + copiesIdMax;
                }
                return player_info.DiffProgress;
            }
        }
        if (type == 3)
        {
            if (player_info.SuperProgress == 0)
            {
                return 30001;
            }
            else
            {
                if (player_info.SuperProgress % 10000 > copiesIdMax)
                {
                    return 30000 + copiesIdMax;
                }
                return player_info.SuperProgress;
            }
        }
        return 0;
    }

    public void InitMaps(int type)
    {
        //初始化之前把之前的地图给destroy掉
        while (mapView.transform.childCount > 0)
        {
            // DestroyImmediate is needed because Destroy is deferred, so childCount would never
            // fall and the loop would not end.
            GameObject.DestroyImmediate(mapView.transform.GetChild(0).gameObject);
        }
        this.type = type;
        int dupNow = GetMapProgress();
        Debug.Log("dupNow:" + dupNow);
        CopiesDB dup = SQLiteDataManager.GetInstance().GetCopiesDBData(dupNow);
        int chapter = dup.DupChap;
        _listMaps.Clear();

        // Builds the chapter before, at and after the focus chapter, skipping numbers outside
        // 1..copiesMax; chapter 1 yields 1 and 2, chapter 5 yields 4, 5 and 6.
        for (int i = 0; i < cacheCount; ++i)
        {
            int mapNow = chapter - 1 + i;
            if (mapNow <= 0)
            {
                continue;
            }
            if (mapNow > copiesMax)
            {
                continue;
            }

            AddMap(mapNow);
        }

        // The focus level's chapter is always among those just built, so FindLevelNode finds its
        // map.
        LevelNode levelNode = FindLevelNode(dupNow);

        mapView.transform.localPosition = Vector3.zero;

        // With the view reset to zero, this is the level node's position in the view's local
        // space, which becomes the scroll target.
        Vector3 offset = mapView.transform.localPosition + mapView.transform.InverseTransformPoint(levelNode.transform.position);
        // Clamps so the first chapter cannot scroll left of 0 and the last cannot pass the left
        // edge of its own map; with copiesMax 10 that limit is 10224.
        if (chapter == 1 && offset.x < 0)
        {
            offset.x = 0;
        }
        else if (chapter == copiesMax && offset.x > 1136 * (copiesMax - 1))
        {
            offset.x = 1136 * (copiesMax - 1);
        }
        offset = new Vector3(offset.x, 0);

        // Moving the view by -offset while the panel clip moves by +offset keeps the visible
        // window fixed on screen while showing the content at offset.
        mapView.transform.localPosition = -offset;
        mapView.GetComponent<UIPanel>().clipOffset = offset;

        // A pending unlock id plays the unlock animation in place of the jump and is then cleared.
        if (SceneShardData.GetInstance().GetInt("unlockCopiesId") > 0)
        {
            UnlockLevel(SceneShardData.GetInstance().GetInt("unlockCopiesId"));
            SceneShardData.GetInstance().SetInt("unlockCopiesId", 0);
        }
        else
        {
            if (dup.CopiesType == 0 || dup.CopiesType == 1)
            {
                LevelUnlockAnim anim = LevelUnlockAnim.Create(levelNode.gameObject).GetComponent<LevelUnlockAnim>();
                anim.PlayJump(levelNode.levelID, levelNode.isBossLevel, this.type, levelNode);
            }
        }
    }

    public int GetCurChapter()
    {
        Vector2 clipOffset = mapView.GetComponent<UIPanel>().clipOffset;

        // Each chapter spans 1136 units of clip offset; x = 2500 gives floor(2.19) + 1 = 3.
        int curchapter = Mathf.FloorToInt(clipOffset.x / 1136) + 1;

        return curchapter;
    }
    /// <summary>
    /// Creates the tag once and afterwards reparents it; it stays hidden unless the node is
    /// unlocked and its CopiesType is neither 2 nor 3.
    /// </summary>
    void SetDupNowTag(LevelNode dupNowNode)
    {
        if (dupNowTag == null)
        {
            GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("DupNowTag");
            dupNowTag = PublicTools.NewGameObject(prefab, Vector3.zero, dupNowNode.gameObject);
        }
        else
        {
            dupNowTag.transform.parent = dupNowNode.transform;
            dupNowTag.transform.localPosition = Vector3.zero;
        }
        dupNowTag.SetActive(false);
        CopiesDB dup = SQLiteDataManager.GetInstance().GetCopiesDBData(dupNowNode.GetCopiesId());
        if (dup.CopiesType != 2 && dup.CopiesType != 3 && dupNowNode.unlockState)
        {
            dupNowTag.SetActive(true);
            dupNowTag.GetComponent<DupNowTag>().UpdateLevelTag(dupNowNode.isBossLevel);
        }
    }

    /// <summary>
    /// Returns the cached map when the chapter is already present, so a chapter is never
    /// instantiated twice.
    /// </summary>
    ChapterMap AddMap(int chapter)
    {
        ChapterMap map = FindMap(chapter);
        if (map == null)
        {
            map = ChapterMap.Create(mapView.gameObject, chapter, type, battleCallback);
            map.transform.localPosition = new Vector3(1136 * (chapter - 1), 0, 0);
            _listMaps.Add(map);
        }

        return map;
    }

    ChapterMap FindMap(int chapter)
    {
        for (int i = 0; i < _listMaps.Count; ++i)
        {
            if (_listMaps[i].chapter == chapter)
            {
                return _listMaps[i];
            }
        }
        return null;
    }

    LevelNode FindLevelNode(int copiesId)
    {
        CopiesDB copies = SQLiteDataManager.GetInstance().GetCopiesDBData(copiesId);
        ChapterMap map = FindMap(copies.DupChap);
        return map.FindLevelNode(copiesId);
    }

    /// <summary>
    /// Returns without effect when the level is unknown, its chapter is not cached or inactive, or
    /// the node is missing.
    /// </summary>
    public void UnlockLevel(int levelID)
    {
        CopiesDB copiesDB = SQLiteDataManager.GetInstance().GetCopiesDBData(levelID);
        if (copiesDB == null)
        {
            return;
        }

        ChapterMap map = FindMap(copiesDB.DupChap);
        if (map == null || map.mapActive == false)
        {
            return;
        }

        LevelNode node = map.FindLevelNode(levelID);
        if (node == null)
        {
            return;
        }

        map.cloudMask.SetActive(false);

        GameObject unlockAnim = LevelUnlockAnim.Create(node.gameObject);
        unlockAnim.GetComponent<LevelUnlockAnim>().Play(levelID, node.isBossLevel, type, node, copiesDB.CopiesType);
        node.UnlockLevelNode();

        // Uses the same clamp as InitMaps, then springs the view toward that position rather than
        // jumping.
        Vector3 offset = mapView.transform.InverseTransformPoint(node.transform.position);
        if (offset.x < 0)
        {
            offset.x = 0;
        }
        if (offset.x > 1136 * (copiesMax - 1))
        {
            offset.x = 1136 * (copiesMax - 1);
        }
        offset = new Vector3(offset.x, 0);
        SpringPanel.Begin(mapView.gameObject, -offset, 13).strength = 4;
    }

    void OnDragFinished()
    {
        // The current map is the child whose x plus the view's x is closest to zero, which is the
        // one nearest the view origin.
        ChapterMap curmap = mapView.transform.GetChild(0).GetComponent<ChapterMap>();
        ChapterMap min_map = curmap;    //找出最左地图
        ChapterMap max_map = curmap;    //找出最右地图
        for (int i = 0; i < mapView.transform.childCount; ++i)
        {
            ChapterMap map = mapView.transform.GetChild(i).GetComponent<ChapterMap>();

            float now_offset = Mathf.Abs(mapView.transform.localPosition.x + curmap.transform.localPosition.x);
            float map_offset = Mathf.Abs(mapView.transform.localPosition.x + map.transform.localPosition.x);
            if (map_offset < now_offset)
            {
                curmap = map;
            }
            if (min_map.chapter > map.chapter)
            {
                min_map = map;
            }
            if (max_map.chapter < map.chapter)
            {
                max_map = map;
            }
        }

        // Example: with 3, 4 and 5 cached and the drag ending on 5, chapter 3 is destroyed and 6
        // added, if 6 <= copiesMax.
        if (max_map.chapter == curmap.chapter)
        {
            //当前滑到最右地图， 采取缓存策略
            int mapNow = max_map.chapter + 1;
            if (mapNow <= copiesMax)
            {
                if (mapView.transform.childCount >= cacheCount)
                {
                    GameObject.Destroy(min_map.gameObject);
                    _listMaps.Remove(min_map);
                }

                AddMap(mapNow);
            }
        }

        // Mirrors the right-hand case: the rightmost map is dropped and the previous chapter
        // added, as long as it is above 0.
        if (min_map.chapter == curmap.chapter)
        {
            //当前滑到最左地图， 采取缓存策略
            int mapNow = min_map.chapter - 1;
            if (mapNow > 0)
            {
                if (mapView.transform.childCount >= cacheCount)
                {
                    GameObject.Destroy(max_map.gameObject);
                    _listMaps.Remove(max_map);
                }


                AddMap(mapNow);
            }

        }
    }
}
