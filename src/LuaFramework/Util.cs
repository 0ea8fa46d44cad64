/*
 * Static helpers: one calls a Lua function through the Lua manager held by the AppFacade, and two
 * write and read Unity's PlayerPrefs.
 */
using UnityEngine;

namespace LuaFramework
{
    public static class Util
    {
        /// <summary>
        /// Calls module.func in Lua; null while no Lua manager is set up.
        /// </summary>
        public static object[] CallMethod(string module, string func, params object[] args)
        {
            LuaScriptMgr luaMgr = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
            if (luaMgr == null)
            {
                return null;
            }
            // The name is joined with a dot, so module "ui" and func "Show" call "ui.Show"; args
            // are passed on as given.
            return luaMgr.CallLuaFunction(module + "." + func, args);
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        public static int GetInt(string key)
        {
            return PlayerPrefs.GetInt(key);
        }
    }
}
