// Stand-in for the game's connector (not rebuilt): the lottery, the seven-day login reward and the version
// routes, on the player's draw counters, login days and claimed days.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Server
{
    // Draws used and the time of the last free draw, per kind; the names are those of the client's LotteryTimeData.
    public class LotteryTimes
    {
        public int SoldierFriendTime;
        public int EquipFriendTime;
        public int EGoldTime;
        public int EGoldCount;
        public int SGoldTime;
        public int SGoldCount;
        public int SDiamondTime;
        public int SDiamondCount;
        public int EDiamondTime;
        public int EDiamondCount;
        // Super draws left: a new player's first diamond soldier draw (4 or 5) is one.
        public int SoldierSuperCount = 1;
    }

    public partial class PlayerState
    {
        [JsonIgnore]
        public LotteryTimes Lottery = new LotteryTimes();
        // The day (days since 1970) the daily draw counts are for.
        [JsonIgnore]
        public long LotteryDay;
        [JsonIgnore]
        public List<int> Equips = new List<int>();
        // Login rewards other than currencies and soldiers: {type, id, number}.
        [JsonIgnore]
        public List<int[]> Items = new List<int[]>();
        [JsonIgnore]
        public int LoginDays;
        [JsonIgnore]
        public long LoginDay;
        [JsonIgnore]
        public List<int> Claimed = new List<int>();
    }

    public partial class Connector
    {
        // A row of the client's lottery table (LotteryBaseDB), as far as the server needs it. Type 0 soldiers,
        // 1 equipment; Time draws a day (-1 no limit); Countdown seconds between free draws; CostType 2 diamonds, 3 gold.
        record Draw(int Type, int Time, int Quantity, int Countdown, int CostType, int Cost, int DiscCost);

        static readonly Dictionary<int, Draw> s_Draws = new Dictionary<int, Draw>
        {
            { 1, new Draw(0, 5, 1, 0, 3, 10, 0) }, { 2, new Draw(0, 5, 1, 600, 3, 100, 0) },
            { 3, new Draw(0, -1, 10, 0, 3, 900, 0) }, { 4, new Draw(0, -1, 1, 86400, 2, 50, 0) },
            { 5, new Draw(0, -1, 10, 0, 2, 500, 450) }, { 7, new Draw(1, 5, 1, 0, 3, 10, 0) },
            { 8, new Draw(1, 5, 1, 600, 3, 100, 0) }, { 10, new Draw(1, -1, 1, 86400, 2, 50, 0) },
        };
        static readonly int[] s_DrawSoldiers = { 101, 102, 103 };
        static readonly int[] s_DrawEquips = { 1, 2 };
        // The reward of each of the seven days: type (2 diamonds, 3 gold, 5 soldier, 6 skill, 7 item, 13 chest), id, number.
        static readonly int[][] s_LoginRewards =
        {
            new[] { 2, 0, 50 }, new[] { 3, 0, 500 }, new[] { 7, 1, 2 }, new[] { 6, 1, 1 },
            new[] { 3, 0, 1000 }, new[] { 13, 2, 1 }, new[] { 5, 103, 1 },
        };

        void AddLotteryRoutes()
        {
            Func<Session, JsonElement, Dictionary<string, object>> entry = routes["connector.entryHandler.entry"];
            routes["connector.entryHandler.entry"] = (session, body) => EntryDays(session, entry(session, body));
            routes["connector.lotteryHandler.lottery"] = Lottery;
            routes["connector.activityHandler.getLoginReward"] = GetLoginReward;
        }

        // A login on a new day counts toward the seven days; the entry also gives the draw counters.
        Dictionary<string, object> EntryDays(Session session, Dictionary<string, object> answer)
        {
            if ((int)answer["ErrCode"] != -1)
            {
                return answer;
            }
            PlayerState player = m_Players[session.guid];
            if (player.LoginDay != Now() / 86400)
            {
                player.LoginDay = Now() / 86400;
                player.LoginDays = Math.Min(7, player.LoginDays + 1);
            }
            answer["lottery"] = Times(player);
            answer["login7Day"] = player.LoginDays;
            return answer;
        }

        // The draw counters, the daily counts cleared on a new day.
        static LotteryTimes Times(PlayerState player)
        {
            LotteryTimes t = player.Lottery;
            if (player.LotteryDay != Now() / 86400)
            {
                player.LotteryDay = Now() / 86400;
                t.SoldierFriendTime = t.EquipFriendTime = t.SGoldCount = t.EGoldCount = 0;
            }
            return t;
        }

        static void AddSoldier(PlayerState player, int id)
        {
            player.Soldiers.Add(new Dictionary<string, int> { { "id", id }, { "keyId", player.Soldiers.Count + 1 } });
        }

        // A draw: refused past 250 soldiers or the friend draws' daily count; free when its kind's free draw is
        // due, else paid (the discount price when asked and set). Gives Quantity soldiers or equipment.
        Dictionary<string, object> Lottery(Session session, JsonElement body)
        {
            if (session.guid == null)
            {
                return Error(202);
            }
            int id = body.GetProperty("id").GetInt32();
            Draw draw;
            if (!s_Draws.TryGetValue(id, out draw))
            {
                return Error(305);
            }
            PlayerState player = m_Players[session.guid];
            if (draw.Type == 0 && player.Soldiers.Count + draw.Quantity > 250)
            {
                return Error(308);
            }
            LotteryTimes t = Times(player);
            int now = (int)Now();
            bool free = false;
            switch (id)
            {
                case 1: if (t.SoldierFriendTime >= draw.Time) return Error(307); break;
                case 7: if (t.EquipFriendTime >= draw.Time) return Error(307); break;
                case 2: free = t.SGoldCount < draw.Time && (t.SGoldCount == 0 || now - t.SGoldTime >= draw.Countdown); break;
                case 8: free = t.EGoldCount < draw.Time && (t.EGoldCount == 0 || now - t.EGoldTime >= draw.Countdown); break;
                case 4: free = now - t.SDiamondTime >= draw.Countdown; break;
                case 10: free = now - t.EDiamondTime >= draw.Countdown; break;
            }
            if (!free)
            {
                int price = body.GetProperty("disCount").GetInt32() > 0 && draw.DiscCost > 0 ? draw.DiscCost : draw.Cost;
                if ((draw.CostType == 2 ? player.Diamond : player.Gold) < price)
                {
                    return Error(306);
                }
                if (draw.CostType == 2)
                {
                    player.Diamond -= price;
                }
                else
                {
                    player.Gold -= price;
                }
            }
            switch (id)
            {
                case 1: t.SoldierFriendTime++; break;
                case 7: t.EquipFriendTime++; break;
                case 2: if (free) { t.SGoldCount++; t.SGoldTime = now; } break;
                case 8: if (free) { t.EGoldCount++; t.EGoldTime = now; } break;
                case 4: t.SDiamondCount++; if (free) t.SDiamondTime = now; break;
                case 10: t.EDiamondCount++; if (free) t.EDiamondTime = now; break;
            }
            if (id == 4 || id == 5)
            {
                t.SoldierSuperCount = Math.Max(0, t.SoldierSuperCount - 1);
            }
            List<int> result = new List<int>();
            for (int i = 0; i < draw.Quantity; i++)
            {
                int[] pool = draw.Type == 0 ? s_DrawSoldiers : s_DrawEquips;
                result.Add(pool[Random.Shared.Next(pool.Length)]);
                if (draw.Type == 0)
                {
                    AddSoldier(player, result[i]);
                }
                else
                {
                    player.Equips.Add(result[i]);
                }
            }
            return new Dictionary<string, object> { { "ErrCode", -1 }, { "result", result }, { "player", player }, { "soldiers", player.Soldiers }, { "lottery", t } };
        }

        // Claims a day's reward once the player has logged in on that many days, and only once.
        Dictionary<string, object> GetLoginReward(Session session, JsonElement body)
        {
            if (session.guid == null)
            {
                return Error(202);
            }
            PlayerState player = m_Players[session.guid];
            int day = body.GetProperty("day").GetInt32();
            if (day < 1 || day > player.LoginDays)
            {
                return Error(311);
            }
            if (player.Claimed.Contains(day))
            {
                return Error(312);
            }
            player.Claimed.Add(day);
            int[] reward = s_LoginRewards[day - 1];
            if (reward[0] == 2)
            {
                player.Diamond += reward[2];
            }
            else if (reward[0] == 3)
            {
                player.Gold += reward[2];
            }
            else if (reward[0] == 5)
            {
                AddSoldier(player, reward[1]);
            }
            else
            {
                player.Items.Add(reward);
            }
            return new Dictionary<string, object> { { "ErrCode", -1 }, { "day", day }, { "player", player }, { "soldiers", player.Soldiers } };
        }
    }
}
