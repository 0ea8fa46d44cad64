using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map of one chapter in one difficulty: a level node per copy of the chapter, spread over its
/// 1136 wide art (centred on the map's origin), and a cloud over it while none is unlocked.
/// </summary>
public class ChapterMap : MonoBehaviour
{
    public int chapter;
    public bool mapActive;
    public GameObject cloudMask;
    public List<LevelNode> levelNodes = new List<LevelNode>();

    public static ChapterMap Create(GameObject parent, int chapter, int type, LevelNode.BattleDelegate battleCallback)
    {
        ChapterMap map = NewChild("ChapterMap" + chapter, parent.transform, Vector3.zero).AddComponent<ChapterMap>();
        map.chapter = chapter;
        map.mapActive = true;
        map.cloudMask = NewChild("CloudMask", map.transform, Vector3.zero);
        PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
        // The first level of a difficulty is always open.
        int reached = Math.Max((type == 1 ? info.DupNow : type == 2 ? info.DiffProgress : info.SuperProgress) % 10000, 1);
        List<CopiesDB> copies = SQLiteDataManager.GetInstance().Query<CopiesDB>("SELECT * FROM CopiesDB WHERE DupChap = $1 AND DupDiff = $2 ORDER BY Id", chapter, type);
        for (int i = 0; i < copies.Count; i++)
        {
            Vector3 position = new Vector3(1136f * (i + 1) / (copies.Count + 1) - 568, 0, 0);
            LevelNode node = NewChild("LevelNode" + copies[i].Id, map.transform, position).AddComponent<LevelNode>();
            node.levelID = copies[i].Id % 10000;
            node.type = type;
            node.isBossLevel = copies[i].CopiesType == 1;
            node.unlockState = node.levelID <= reached;
            node.battleCallback = battleCallback;
            map.levelNodes.Add(node);
        }
        map.cloudMask.SetActive(!map.levelNodes.Exists(node => node.unlockState));
        return map;
    }

    public LevelNode FindLevelNode(int copiesId)
    {
        return levelNodes.Find(node => node.GetCopiesId() == copiesId);
    }

    static GameObject NewChild(string name, Transform parent, Vector3 localPosition)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        go.transform.localPosition = localPosition;
        return go;
    }
}
