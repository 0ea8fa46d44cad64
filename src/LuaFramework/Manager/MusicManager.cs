namespace LuaFramework.Manager
{
    /// <summary>
    /// Music manager, handed to Lua through LuaHelper.
    /// </summary>
    public class MusicManager : View
    {
    }
}
