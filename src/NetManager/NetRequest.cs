using System;
using System.Text.Json;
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

        /// <summary>
        /// Sends a request whose answer goes to handler: the route's net listener from now on, it gets the
        /// answer as a NetEventBase with the route and the JSON body.
        /// </summary>
        public static void Request(string route, Action<NetEventBase> handler, params object[] pairs)
        {
            EventDispatcher.GetInstance().RegisterNetEventListener(route, ev => handler(new NetEventBase(route, ev, ev.GetData())));
            Send(route, pairs);
        }

        /// <summary>
        /// What a response handler does: a refusal shows its error code; an answer lands in the player's
        /// data, unless it came from the wire (an EventCustom), where NetworkManager has put it there already.
        /// </summary>
        public static void Apply(NetEventBase ev)
        {
            JsonElement body = JsonDocument.Parse(ev.eventData).RootElement;
            JsonElement code;
            if (body.TryGetProperty("ErrCode", out code) && code.GetInt32() != -1)
            {
                UIMessageBox.ShowErrorCodeBox(code.GetInt32());
                return;
            }
            if (!(ev.eventValue is EventCustom))
            {
                PlayerDataManager.GetInstance().Apply(body);
            }
        }
    }
}
