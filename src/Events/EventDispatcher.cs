using System;
using System.Collections.Generic;

/// <summary>
/// Hands events to their listeners. Net listeners are keyed by route, one per route; custom and
/// fixed listeners are keyed by event name, several per name.
/// </summary>
public class EventDispatcher
{
    private static EventDispatcher m_Instance;

    private Dictionary<string, Action<EventCustom>> m_NetListeners = new Dictionary<string, Action<EventCustom>>();
    private List<EventListener> m_CustomListeners = new List<EventListener>();
    private List<EventListener> m_FixedListeners = new List<EventListener>();

    public static EventDispatcher GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new EventDispatcher();
        }
        return m_Instance;
    }

    /// <summary>
    /// Registering a route again replaces its listener.
    /// </summary>
    public void RegisterNetEventListener(string route, Action<EventCustom> callback)
    {
        m_NetListeners[route] = callback;
    }

    public void UnRegisterNetEventListener(string route)
    {
        m_NetListeners.Remove(route);
    }

    public EventListener RegisterCustomEventListener(string eventName, Action<EventCustom> callback)
    {
        EventListener listener = EventListener.Create(eventName, callback);
        m_CustomListeners.Add(listener);
        return listener;
    }

    public void UnRegisterCustomEventListener(EventListener listener)
    {
        m_CustomListeners.Remove(listener);
    }

    /// <summary>
    /// Fixed listeners are kept apart from the custom ones, for handlers that live as long as the
    /// game (SDK answers, script hooks).
    /// </summary>
    public EventListener RegisterFixedEventListener(string eventName, Action<EventCustom> callback)
    {
        EventListener listener = EventListener.Create(eventName, callback);
        m_FixedListeners.Add(listener);
        return listener;
    }

    public void RemoveEventListener(EventListener listener)
    {
        m_FixedListeners.Remove(listener);
        m_CustomListeners.Remove(listener);
    }

    /// <summary>
    /// Calls the custom and fixed listeners of the event's name. Handlers may unregister listeners,
    /// so a copy is walked and a listener removed meanwhile is skipped.
    /// </summary>
    public void DispatchEvent(EventCustom evt)
    {
        string name = evt.GetEventName();
        List<EventListener> listeners = new List<EventListener>(m_CustomListeners);
        listeners.AddRange(m_FixedListeners);
        foreach (EventListener listener in listeners)
        {
            if (listener.EventName == name && listener.Callback != null
                && (m_CustomListeners.Contains(listener) || m_FixedListeners.Contains(listener)))
            {
                listener.Callback(evt);
            }
        }
    }

    /// <summary>
    /// Calls the net listener of the event's route, if any.
    /// </summary>
    public void DispatchNetEvent(EventCustom evt)
    {
        Action<EventCustom> callback;
        if (m_NetListeners.TryGetValue(evt.GetEventName(), out callback) && callback != null)
        {
            callback(evt);
        }
    }
}
