using SimpleJson;

namespace NetManager
{
    /// <summary>
    /// Sends a request through the network manager; the body is built from name, value pairs.
    /// </summary>
    public static class NetRequest
    {
        public static void Send(string route, params object[] pairs)
        {
            JsonObject body = new JsonObject();
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                body[(string)pairs[i]] = pairs[i + 1];
            }
            ManagerHelper.GetNetManager().SendMessage(route, body.ToString());
        }
    }
}
