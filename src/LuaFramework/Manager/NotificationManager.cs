namespace LuaFramework.Manager
{
    /// <summary>
    /// Notification manager, started with the others once Lua is loaded.
    /// </summary>
    public class NotificationManager : View
    {
        public void OnInit()
        {
        }
    }
}
