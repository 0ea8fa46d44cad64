using UnityEngine;

namespace LuaFramework
{
    /// <summary>
    /// A view whose script side is the Lua table named like the class.
    /// </summary>
    public class LuaBehaviour : View
    {
        /// <summary>
        /// True once the Lua code is loaded.
        /// </summary>
        public static bool initialize = false;

        /// <summary>
        /// The prefab Prefabs/name.
        /// </summary>
        public GameObject GetGameObject(string name)
        {
            return Resources.Load("Prefabs/" + name) as GameObject;
        }

        protected object[] CallMethod(string func, params object[] args)
        {
            return Util.CallMethod(GetType().Name, func, args);
        }
    }
}
