using UnityEngine;

/// <summary>
/// The tag over the current level, with a look of its own for a boss level.
/// </summary>
public class DupNowTag : MonoBehaviour
{
    public GameObject normalTag;
    public GameObject bossTag;

    public void UpdateLevelTag(bool isBoss)
    {
        normalTag.SetActive(!isBoss);
        bossTag.SetActive(isBoss);
    }
}
