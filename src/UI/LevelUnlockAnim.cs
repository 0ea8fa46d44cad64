using UnityEngine;

/// <summary>
/// The effect on a level node: the jump marks the current level and stays, the unlock plays once
/// and goes. Either way the current-level tag of the MapManager above moves to the node.
/// </summary>
public class LevelUnlockAnim : MonoBehaviour
{
    public float duration = 1f;
    private LevelNode m_Node;

    public static GameObject Create(GameObject parent)
    {
        return PublicTools.NewGameObject(GetLuaBehaviour.LuaInstance.GetGameObject("LevelUnlockAnim"), Vector3.zero, parent);
    }

    public void PlayJump(int levelId, bool isBoss, int type, LevelNode node)
    {
        // Stays on the node until the maps are built again.
        TagLevel(node);
    }

    public void Play(int levelId, bool isBoss, int type, LevelNode node, int copiesType)
    {
        m_Node = node;
        Invoke("OnPlayEnd", duration);
    }

    void OnPlayEnd()
    {
        TagLevel(m_Node);
        Destroy(gameObject);
    }

    static void TagLevel(LevelNode node)
    {
        node.gameObject.GetComponentInParent<MapManager>().SendMessage("SetDupNowTag", node);
    }
}
