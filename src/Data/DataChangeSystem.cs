/// <summary>
/// Tells the listeners that a piece of the player's data changed: the key is dispatched as an event.
/// </summary>
public static class DataChangeSystem
{
    public static void RegisterDay(string key)
    {
        EventDispatcher.GetInstance().DispatchEvent(new EventCustom(key));
    }
}
