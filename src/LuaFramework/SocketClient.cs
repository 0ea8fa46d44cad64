using System.Collections.Generic;
using Pomelo.DotNetClient;

namespace LuaFramework
{
    /// <summary>
    /// The connection to a server: its state and the requests not yet answered.
    /// </summary>
    public class SocketClient
    {
        private Queue<string> m_RequestQueue = new Queue<string>();
        private NetWorkState m_State = NetWorkState.CLOSED;

        public void ClearRequestQueue()
        {
            m_RequestQueue.Clear();
        }

        public NetWorkState GetNetWorkState()
        {
            return m_State;
        }
    }
}
