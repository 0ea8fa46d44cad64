/// <summary>
/// Names of the events the SDK answers are dispatched under.
/// </summary>
public static class EventDefine
{
    public const string SDK_INIT = "SDK_INIT";
    public const string SDK_LOGIN = "SDK_LOGIN";
    public const string SDK_BUY_SUCCESS = "SDK_BUY_SUCCESS";
}

/// <summary>
/// Names of the network events. NETWORK_STATE_CHANGE carries StateCode: 101 connecting, 102
/// connected, 103 connect failed, 104 request waiting, 105 closed, 106 reconnecting.
/// </summary>
public static class CGNetConst
{
    public const string NETWORK_STATE_CHANGE = "NETWORK_STATE_CHANGE";
    public const string NETWORK_WAITING = "NETWORK_WAITING";
}
