/*
 * Every property looks its manager up in AppFacade.Instance by a string key on each read and
 * caches nothing, so a manager registered after this component starts is still found.
 */
using UnityEngine;
using LuaFramework.Manager;

namespace LuaFramework
{
    /// <summary>
    /// Base of the managers: reaches the facade and the other managers by their keys.
    /// </summary>
    public class View : MonoBehaviour
    {
        protected AppFacade facade
        {
            get { return AppFacade.Instance; }
        }

        /// <summary>
        /// GetManager's result is passed on as is; Util.CallMethod shows callers treating a null
        /// result as a Lua manager not yet set up.
        /// </summary>
        protected LuaScriptMgr LuaManager
        {
            get { return facade.GetManager<LuaScriptMgr>("LuaScriptMgr"); }
        }

        protected ResourcesManager ResManager
        {
            get { return facade.GetManager<ResourcesManager>("ResourcesManager"); }
        }

        protected NetworkManager NetManager
        {
            get { return facade.GetManager<NetworkManager>("NetworkManager"); }
        }

        protected ControlManager CtrlManager
        {
            // The key string, not the type, selects the entry, so it must match the key the
            // manager was registered under.
            get { return facade.GetManager<ControlManager>("ControllManager"); }
        }

        protected DBDataManager DBDataManager
        {
            get { return facade.GetManager<DBDataManager>("DBDataManager"); }
        }

        protected NotificationManager NotificationManager
        {
            get { return facade.GetManager<NotificationManager>("NotificationManager"); }
        }

        protected SceneManager SceneManager
        {
            get { return facade.GetManager<SceneManager>("SceneManager"); }
        }
    }
}
