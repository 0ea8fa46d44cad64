// Stand-in for the game's socket servers (not rebuilt): what the login gate and the connector share. TCP on
// loopback, one JSON object a line: a request {"id":N,"route":"r","body":{...}} gets an answer with its id and
// route; a notify (id 0) gets none. Each route has a handler; handlers run one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

namespace Server
{
    // One client's connection; the connector keeps the player's guid here after entry.
    public class Session
    {
        public string guid;
    }

    public abstract class LineServer
    {
        static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

        // Route -> handler: the session and the request's body give the answer's body.
        protected readonly Dictionary<string, Func<Session, JsonElement, Dictionary<string, object>>> routes =
            new Dictionary<string, Func<Session, JsonElement, Dictionary<string, object>>>();
        readonly TcpListener m_Listener;
        readonly List<TcpClient> m_Clients = new List<TcpClient>();

        protected LineServer(int port)
        {
            m_Listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            m_Listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        // Stops listening and drops every client.
        public void Stop()
        {
            m_Listener.Stop();
            lock (m_Clients)
            {
                m_Clients.ForEach(c => c.Close());
                m_Clients.Clear();
            }
        }

        protected static Dictionary<string, object> Error(int code)
        {
            return new Dictionary<string, object> { { "ErrCode", code } };
        }

        void Accept()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    lock (m_Clients)
                    {
                        m_Clients.Add(client);
                    }
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
            }
        }

        void Serve(TcpClient client)
        {
            Session session = new Session();
            try
            {
                StreamReader reader = new StreamReader(client.GetStream());
                StreamWriter writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    JsonElement message = JsonDocument.Parse(line).RootElement;
                    int id = message.GetProperty("id").GetInt32();
                    string route = message.GetProperty("route").GetString();
                    Func<Session, JsonElement, Dictionary<string, object>> handler;
                    if (!routes.TryGetValue(route, out handler))
                    {
                        Console.WriteLine("no handler for " + route);
                        continue;
                    }
                    Dictionary<string, object> answer;
                    lock (routes)
                    {
                        answer = handler(session, message.GetProperty("body"));
                    }
                    if (id != 0)
                    {
                        writer.WriteLine(JsonSerializer.Serialize(new Dictionary<string, object> { { "id", id }, { "route", route }, { "body", answer } }, s_Options));
                    }
                }
            }
            catch (Exception e)
            {
                // A dropped connection ends quietly; a malformed message ends only its connection.
                if (!(e is IOException || e is ObjectDisposedException))
                {
                    Console.WriteLine(e.Message);
                }
            }
            client.Close();
        }
    }
}
