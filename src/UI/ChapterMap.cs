using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The map of one chapter, made from the prefab ChapterMap&lt;chapter&gt; with its level nodes.
/// </summary>
public class ChapterMap : MonoBehaviour
{
    public int chapter;
    public bool mapActive;
    public GameObject cloudMask;
    public List<LevelNode> levelNodes = new List<LevelNode>();

    public static ChapterMap Create(GameObject parent, int chapter, int type, LevelNode.BattleDelegate battleCallback)
    {
        GameObject prefab = GetLuaBehaviour.LuaInstance.GetGameObject("ChapterMap" + chapter);
        ChapterMap map = PublicTools.NewGameObject(prefab, Vector3.zero, parent).GetComponent<ChapterMap>();
        map.chapter = chapter;
        map.mapActive = true;
        foreach (LevelNode node in map.levelNodes)
        {
            node.type = type;
            node.battleCallback = battleCallback;
        }
        return map;
    }

    public LevelNode FindLevelNode(int copiesId)
    {
        return levelNodes.Find(node => node.GetCopiesId() == copiesId);
    }
}
