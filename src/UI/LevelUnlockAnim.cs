using UnityEngine;

/// <summary>
/// The effect on a level node: the jump marks the current level and stays, the unlock plays once
/// and goes.
/// </summary>
public class LevelUnlockAnim : MonoBehaviour
{
    public float duration = 1f;

    public static GameObject Create(GameObject parent)
    {
        return PublicTools.NewGameObject(GetLuaBehaviour.LuaInstance.GetGameObject("LevelUnlockAnim"), Vector3.zero, parent);
    }

    public void PlayJump(int levelId, bool isBoss, int type, LevelNode node)
    {
        // Stays on the node until the maps are built again.
    }

    public void Play(int levelId, bool isBoss, int type, LevelNode node, int copiesType)
    {
        Invoke("OnPlayEnd", duration);
    }

    void OnPlayEnd()
    {
        Destroy(gameObject);
    }
}
