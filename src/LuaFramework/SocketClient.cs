using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;
using Pomelo.DotNetClient;

namespace LuaFramework
{
    /// <summary>
    /// The connection to a server: TCP, one JSON object a line ({"id":N,"route":"r","body":{...}}, id 0 for a
    /// notify). Connects and reads on a background thread; state codes (101-106) and messages wait in a queue
    /// for the main thread. Requests sent before the connection is up wait in the request queue.
    /// </summary>
    public class SocketClient
    {
        // A refused connect is tried again every second for this long before it is given up (103).
        private const int ConnectSeconds = 10;

        private readonly object m_Lock = new object();
        private Queue<string> m_RequestQueue = new Queue<string>();
        private Queue<object> m_Received = new Queue<object>();
        private NetWorkState m_State = NetWorkState.CLOSED;
        private TcpClient m_Client;
        private StreamWriter m_Writer;
        private int m_Connection;
        private int m_NextId;

        public void Connect(string host, int port)
        {
            int connection;
            lock (m_Lock)
            {
                connection = ++m_Connection;
                m_State = NetWorkState.CONNECTING;
                m_Received.Enqueue(101);
            }
            new Thread(() => Run(connection, host, port)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Closing an open or opening connection gives 105; what it had received is dropped.
        /// </summary>
        public void Close()
        {
            lock (m_Lock)
            {
                m_Connection++;
                m_Received.Clear();
                if (m_Client != null)
                {
                    m_Client.Close();
                    m_Client = null;
                    m_Writer = null;
                }
                if (m_State != NetWorkState.CLOSED)
                {
                    m_State = NetWorkState.CLOSED;
                    m_Received.Enqueue(105);
                }
            }
        }

        /// <summary>
        /// A request gets the next id, a notify id 0. Without a connection it waits (104).
        /// </summary>
        public void Send(string route, string body, bool request)
        {
            lock (m_Lock)
            {
                string line = "{\"id\":" + (request ? ++m_NextId : 0) + ",\"route\":" + JsonSerializer.Serialize(route)
                    + ",\"body\":" + (string.IsNullOrEmpty(body) ? "{}" : body) + "}";
                if (m_State != NetWorkState.CONNECTED)
                {
                    m_RequestQueue.Enqueue(line);
                    m_Received.Enqueue(104);
                    return;
                }
                try
                {
                    m_Writer.WriteLine(line);
                }
                catch (IOException)
                {
                    // The reading thread reports the lost connection.
                }
            }
        }

        /// <summary>
        /// The next state code (int) or message (route and body), or null.
        /// </summary>
        public object Receive()
        {
            lock (m_Lock)
            {
                return m_Received.Count > 0 ? m_Received.Dequeue() : null;
            }
        }

        public void ClearRequestQueue()
        {
            lock (m_Lock)
            {
                m_RequestQueue.Clear();
            }
        }

        public NetWorkState GetNetWorkState()
        {
            return m_State;
        }

        private void Run(int connection, string host, int port)
        {
            DateTime giveUp = DateTime.Now.AddSeconds(ConnectSeconds);
            TcpClient client = new TcpClient();
            int tries = 0;
            while (!TryConnect(client, host, port))
            {
                client.Dispose();
                // The first failure tells that the connect is tried again, the last gives it up.
                bool late = DateTime.Now > giveUp;
                if (!Post(connection, late ? 103 : tries++ == 0 ? 106 : (object)null, late ? NetWorkState.TIMEOUT : NetWorkState.CONNECTING) || late)
                {
                    return;
                }
                Thread.Sleep(1000);
                client = new TcpClient();
            }
            StreamReader reader;
            lock (m_Lock)
            {
                if (connection != m_Connection)
                {
                    client.Close();
                    return;
                }
                m_Client = client;
                reader = new StreamReader(client.GetStream());
                m_Writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                while (m_RequestQueue.Count > 0)
                {
                    m_Writer.WriteLine(m_RequestQueue.Dequeue());
                }
                m_State = NetWorkState.CONNECTED;
                m_Received.Enqueue(102);
            }
            try
            {
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonElement message = JsonDocument.Parse(line).RootElement;
                    Post(connection, new KeyValuePair<string, JsonElement>(message.GetProperty("route").GetString(), message.GetProperty("body")), NetWorkState.CONNECTED);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
            Post(connection, 105, NetWorkState.DISCONNECTED);
        }

        private static bool TryConnect(TcpClient client, string host, int port)
        {
            try
            {
                client.Connect(host, port);
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the state and queues what a connection received (if anything), unless it was closed meanwhile;
        /// false then.
        /// </summary>
        private bool Post(int connection, object item, NetWorkState state)
        {
            lock (m_Lock)
            {
                if (connection != m_Connection)
                {
                    return false;
                }
                m_State = state;
                if (item != null)
                {
                    m_Received.Enqueue(item);
                }
                return true;
            }
        }
    }
}
