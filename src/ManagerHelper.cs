/*
 * Static accessors that each fetch one manager from AppFacade by its type and a string key. The
 * key passed must match the name the manager was registered under, or the lookup gets nothing
 * usable. No state is held here; every call repeats the lookup.
 */
using LuaFramework;
using LuaFramework.Manager;

public static class ManagerHelper
{
    public static PanelManager GetPanelManager()
    {
        return AppFacade.Instance.GetManager<PanelManager>("PanelManager");
    }

    public static ResourcesManager GetResManager()
    {
        return AppFacade.Instance.GetManager<ResourcesManager>("ResourcesManager");
    }

    public static NetworkManager GetNetManager()
    {
        return AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
    }

    public static MusicManager GetMusicManager()
    {
        return AppFacade.Instance.GetManager<MusicManager>("MusicManager");
    }

    public static DBDataManager GetDBDataManager()
    {
        return AppFacade.Instance.GetManager<DBDataManager>("DBDataManager");
    }

    /// <summary>
    /// The key is spelled "ControllManager", not the type name; it must match the registered name
    /// exactly.
    /// </summary>
    public static ControlManager GetControlManager()
    {
        return AppFacade.Instance.GetManager<ControlManager>("ControllManager");
    }

    public static SceneManager GetSceneManager()
    {
        return AppFacade.Instance.GetManager<SceneManager>("SceneManager");
    }

    public static GameDataManager GetGameDataManager() {
        return AppFacade.Instance.GetManager<GameDataManager>("GameDataManager");
    }
    
	public static LanguageManager GetLanguageManager() {
		return AppFacade.Instance.GetManager<LanguageManager>("LanguageManager");
	}
}
