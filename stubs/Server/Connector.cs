// Stand-in for the game's connector (not rebuilt): the game server the gate sends a player to. Each player's
// state is kept in memory by guid; other routes are added to `routes` and find the player through the session.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Server
{
    // A player's state; the field names are those of the client's PlayerInfo.
    public partial class PlayerState
    {
        public int Id;
        public string GUID;
        public string Nick;
        public int Level = 1;
        public int ServerId = 1;
        public long CreateTime;
        public long LastTime;
        public int Diamond = 100;
        public int Gold = 1000;
        [JsonIgnore]
        public List<Dictionary<string, int>> Soldiers = new List<Dictionary<string, int>>();
    }

    public partial class Connector : LineServer
    {
        // Table ids of the soldiers a new player starts with.
        static readonly int[] s_StartSoldiers = { 101, 102 };
        readonly Dictionary<string, PlayerState> m_Players = new Dictionary<string, PlayerState>();

        public Connector(int port) : base(port)
        {
            routes["connector.entryHandler.entry"] = Entry;
            ScriptRoutes();
            AddLotteryRoutes();
        }

        static long Now()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // The player's data and the server time; a guid seen for the first time makes a new player.
        Dictionary<string, object> Entry(Session session, JsonElement body)
        {
            string guid = body.GetProperty("guid").GetString();
            if (string.IsNullOrEmpty(guid))
            {
                return Error(202);
            }
            PlayerState player;
            if (!m_Players.TryGetValue(guid, out player))
            {
                player = new PlayerState { Id = m_Players.Count + 1, GUID = guid, CreateTime = Now() };
                player.Nick = "Player" + player.Id;
                foreach (int id in s_StartSoldiers)
                {
                    player.Soldiers.Add(new Dictionary<string, int> { { "id", id }, { "keyId", player.Soldiers.Count + 1 } });
                }
                m_Players[guid] = player;
            }
            player.LastTime = Now();
            session.guid = guid;
            return new Dictionary<string, object> { { "ErrCode", -1 }, { "serverTime", Now() }, { "player", player }, { "soldiers", player.Soldiers } };
        }
    }
}
