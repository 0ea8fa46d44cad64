using System;

/// <summary>
/// A callback for the events of one name. Two listeners are equal when they have the same name and
/// the same callback, so a listener can be removed with a new one made the same way.
/// </summary>
public class EventListener
{
    public string EventName { get; private set; }
    public Action<EventCustom> Callback { get; private set; }

    public static EventListener Create(string eventName, Action<EventCustom> callback)
    {
        EventListener listener = new EventListener();
        listener.EventName = eventName;
        listener.Callback = callback;
        return listener;
    }

    public override bool Equals(object obj)
    {
        EventListener other = obj as EventListener;
        return other != null && other.EventName == EventName && Equals(other.Callback, Callback);
    }

    public override int GetHashCode()
    {
        return (EventName == null ? 0 : EventName.GetHashCode()) ^ (Callback == null ? 0 : Callback.GetHashCode());
    }
}
