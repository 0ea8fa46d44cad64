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
        }

        /// <summary>
        /// Connects to the game server the gate named, for the player with guid.
        /// </summary>
        public void ConnectGameServer(string guid, string host, int port)
        {
            IsLoginGateServer = false;
        }

        public void SocketClose()
        {
        }

        /// <summary>
        /// Sends a request on route with a JSON body.
        /// </summary>
        public void SendMessage(string route, string jsonData)
        {
        }

        /// <summary>
        /// Sends a notify: a message no answer comes for.
        /// </summary>
        public void SendNotify(string route, JsonObject msg)
        {
        }
    }
}
