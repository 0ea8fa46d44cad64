using System;

/// <summary>
/// What a loading tip waits for.
/// </summary>
public class LoadingDataBase
{
    public string eventName;

    public static LoadingDataBase Create(string eventName)
    {
        LoadingDataBase data = new LoadingDataBase();
        data.eventName = eventName;
        return data;
    }
}

/// <summary>
/// A wait for the network that gives up after timeout seconds and then calls onTimeout.
/// </summary>
public class LoadingNetEventData : LoadingDataBase
{
    public float timeout;
    public Action onTimeout;

    public static LoadingNetEventData Create(string eventName, float timeout, Action onTimeout)
    {
        LoadingNetEventData data = new LoadingNetEventData();
        data.eventName = eventName;
        data.timeout = timeout;
        data.onTimeout = onTimeout;
        return data;
    }
}
