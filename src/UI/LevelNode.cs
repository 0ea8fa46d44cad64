using UnityEngine;

/// <summary>
/// A level on a chapter map. levelID is its number in normal difficulty; the same node stands for
/// copy 20000 + levelID in hard and 30000 + levelID in super difficulty.
/// </summary>
public class LevelNode : MonoBehaviour
{
    public delegate void BattleDelegate(int levelId);

    public int levelID;
    public bool isBossLevel;
    public bool unlockState;
    public int type = 1;
    public BattleDelegate battleCallback;

    public int GetCopiesId()
    {
        return type == 1 ? levelID : type * 10000 + levelID;
    }

    public void UnlockLevelNode()
    {
        unlockState = true;
    }

    void OnClick()
    {
        if (battleCallback != null)
        {
            battleCallback(GetCopiesId());
        }
    }
}
