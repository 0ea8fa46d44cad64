// Stand-in for the game's login gate (not rebuilt): checks the client's version and account, then hands out
// the account's guid and the connector's address.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace Server
{
    public class GateServer : LineServer
    {
        // The newest client; also the version the server list names.
        public const string LatestVersion = "1.4.1.0";

        // Clients older than this are told to update (203).
        public string RequiredVersion = LatestVersion;
        readonly int m_ConnectorPort;
        readonly Dictionary<string, string> m_Guids = new Dictionary<string, string>();

        public GateServer(int port, int connectorPort) : base(port)
        {
            m_ConnectorPort = connectorPort;
            routes["login.loginHandler.entry"] = Entry;
        }

        Dictionary<string, object> Entry(Session session, JsonElement body)
        {
            string account = body.GetProperty("accountName").GetString();
            Version version;
            if (string.IsNullOrEmpty(account))
            {
                return Error(201);
            }
            if (!Version.TryParse(body.GetProperty("version").GetString(), out version) || version < Version.Parse(RequiredVersion))
            {
                return Error(203);
            }
            string guid;
            if (!m_Guids.TryGetValue(account, out guid))
            {
                guid = Guid.NewGuid().ToString("N");
                m_Guids[account] = guid;
            }
            return new Dictionary<string, object> { { "ErrCode", -1 }, { "guid", guid }, { "host", "127.0.0.1" }, { "port", m_ConnectorPort } };
        }
    }
}
