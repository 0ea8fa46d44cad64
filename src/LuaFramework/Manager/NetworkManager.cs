using System.Collections.Generic;
using System.Text.Json;
using SimpleJson;

namespace LuaFramework.Manager
{
    /// <summary>
    /// Owns the connection to the login gate or the game server.
    /// </summary>
    public class NetworkManager : View
    {
        private SocketClient m_SocketClient = new SocketClient();

        /// <summary>
        /// True while connected to the login gate, false for the game server.
        /// </summary>
        public bool IsLoginGateServer { get; set; }

        public SocketClient SocketClient
        {
            get { return m_SocketClient; }
        }

        public void OnInit()
        {
        }

        public void Unload()
        {
            SocketClose();
        }

        /// <summary>
        /// Connects to the login gate.
        /// </summary>
        public void SendConnect(string host, int port)
        {
            IsLoginGateServer = true;
            m_SocketClient.Connect(host, port);
        }

        /// <summary>
        /// Connects to the game server the gate named, for the player with guid.
        /// </summary>
        public void ConnectGameServer(string guid, string host, int port)
        {
            IsLoginGateServer = false;
            m_SocketClient.Connect(host, port);
        }

        public void SocketClose()
        {
            m_SocketClient.Close();
        }

        /// <summary>
        /// Sends a request on route with a JSON body.
        /// </summary>
        public void SendMessage(string route, string jsonData)
        {
            m_SocketClient.Send(route, jsonData, true);
        }

        /// <summary>
        /// Sends a notify: a message no answer comes for.
        /// </summary>
        public void SendNotify(string route, JsonObject msg)
        {
            m_SocketClient.Send(route, msg.ToString(), false);
        }

        /// <summary>
        /// Hands out what the socket received: state codes as NETWORK_STATE_CHANGE, messages as net events
        /// by route once their player data is applied.
        /// </summary>
        void Update()
        {
            object item;
            while ((item = m_SocketClient.Receive()) != null)
            {
                if (item is int)
                {
                    EventCustom ev = new EventCustom(CGNetConst.NETWORK_STATE_CHANGE);
                    ev.SetInt("StateCode", (int)item);
                    EventDispatcher.GetInstance().DispatchEvent(ev);
                    continue;
                }
                KeyValuePair<string, JsonElement> message = (KeyValuePair<string, JsonElement>)item;
                PlayerDataManager.GetInstance().Apply(message.Value);
                EventDispatcher.GetInstance().DispatchNetEvent(new EventCustom(message.Key, message.Value));
            }
        }
    }
}
