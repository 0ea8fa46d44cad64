// Stand-ins for small outside libraries: SimpleJson's JsonObject, Pomelo's connection states and the UC
// (九游) platform SDK plug-in. The SDK is not rebuilt: its calls are only recorded.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJson
{
    public class JsonObject : Dictionary<string, object>
    {
        public override string ToString()
        {
            return JsonSerializer.Serialize<Dictionary<string, object>>(this);
        }
    }
}

namespace Pomelo.DotNetClient
{
    public enum NetWorkState
    {
        CLOSED,
        CONNECTING,
        CONNECTED,
        DISCONNECTED,
        TIMEOUT,
        ERROR
    }
}

public class UCGameSdk
{
    public static readonly List<string> calls = new List<string>();

    public static void initSDK(bool debugMode, int logLevel, int gameId, int serverId, int orientation, bool enablePayHistory, bool enableLogout)
    {
        calls.Add("initSDK " + gameId + "," + serverId);
    }

    public static void exitSDK()
    {
        calls.Add("exitSDK");
    }

    public static void login(bool enableGuestLogin, string loginUISwitch)
    {
        calls.Add("login");
    }

    public static void logout()
    {
        calls.Add("logout");
    }
}
