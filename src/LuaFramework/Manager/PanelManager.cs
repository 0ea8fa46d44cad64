namespace LuaFramework.Manager
{
    /// <summary>
    /// Panel manager, handed to Lua through LuaHelper.
    /// </summary>
    public class PanelManager : View
    {
    }
}
