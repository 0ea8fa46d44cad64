using UnityEngine;

/// <summary>
/// Drag handling a script adds to an object through LuaHelper.AddLuaDragBehaviour.
/// </summary>
public class LuaDragBehaviour : MonoBehaviour
{
}
