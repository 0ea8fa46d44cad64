// Stand-in for the game's connector (not rebuilt), continued: the routes of the requests the scripts send.
// Each answers from the player's state; a refusal answers only its ErrCode: 202 not logged in, 301 too few
// diamonds, 302 too little gold, 303 not allowed now, 304 no such thing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace Server
{
    public partial class PlayerState
    {
        // Highest copy reached in normal, hard and super difficulty.
        public int DupNow, DiffProgress, SuperProgress;
        [JsonIgnore]
        public ScriptState Script = new ScriptState();
    }

    // What the script routes keep of a player; a new player has a mail, an item kind and two equipments.
    public class ScriptState
    {
        public int VIP, RouletteTurns, AncientFights, Fight;
        public long MCardEnd;
        public bool FundBought;
        public List<int> FundTaken = new List<int>();
        public Dictionary<int, CopyRecord> Copies = new Dictionary<int, CopyRecord>();
        public List<Dictionary<string, int>> Mails = new List<Dictionary<string, int>> { new Dictionary<string, int> { { "Id", 1 }, { "Gold", 100 } } };
        public Dictionary<int, int> Items = new Dictionary<int, int> { { 1, 5 } };
        public List<Dictionary<string, int>> Equipment = new List<Dictionary<string, int>>
        {
            new Dictionary<string, int> { { "Id", 1 }, { "Level", 1 }, { "Soldier", 0 } },
            new Dictionary<string, int> { { "Id", 2 }, { "Level", 1 }, { "Soldier", 0 } },
        };
        public Dictionary<string, object> Formation = new Dictionary<string, object>();
        // Shop -> good id -> times bought since the last refresh.
        public Dictionary<string, Dictionary<int, int>> Bought = new Dictionary<string, Dictionary<int, int>>();
        public List<object> Friends = new List<object>();
        // Share, like and invite tasks done (TYPE 221, 199, 222).
        public List<int> Tasks = new List<int>();
    }

    // A copy's record, as the client's NormalCopiesData.
    public class CopyRecord
    {
        public int Id, Star, Count;
    }

    public partial class Connector
    {
        const int Day = 24 * 3600;

        void ScriptRoutes()
        {
            Route("activityHandler.getActivityData", (p, s, b) => Ok("MCard", MCard(s), "VIPInfo", VIP(s), "Fund", Fund(s)));
            Route("activityHandler.getMCardData", (p, s, b) => Ok("MCard", MCard(s)));
            Route("activityHandler.getFundData", (p, s, b) => Ok("Fund", Fund(s)));
            Route("activityHandler.buyMCard", (p, s, b) => Buy(p, 50, 0, () =>
            {
                s.MCardEnd = Math.Max(s.MCardEnd, Now()) + 30 * Day;
                return Ok("player", p, "MCard", MCard(s));
            }));
            Route("activityHandler.buyVIP", (p, s, b) => Buy(p, (s.VIP + 1) * 100, 0, () =>
            {
                s.VIP++;
                return Ok("player", p, "VIPInfo", VIP(s));
            }));
            Route("activityHandler.buyFund", (p, s, b) => s.FundBought ? Error(303) : Buy(p, 50, 0, () =>
            {
                s.FundBought = true;
                return Ok("player", p, "Fund", Fund(s));
            }));
            // The reward fundId asks for the player's level to be at least level: 10 diamonds a level.
            Route("activityHandler.getFundLvReward", (p, s, b) =>
            {
                int id = Int(b, "fundId"), level = Int(b, "level");
                if (!s.FundBought || p.Level < level || s.FundTaken.Contains(id))
                {
                    return Error(303);
                }
                s.FundTaken.Add(id);
                p.Diamond += 10 * level;
                return Ok("player", p, "Fund", Fund(s));
            });

            Route("battleHandler.goldCopiesData", (p, s, b) => Ok("Copies", new[] { Copy(s, Int(b, "id")) }));
            Route("battleHandler.normalFight", (p, s, b) =>
            {
                CopyRecord copy = Copy(s, s.Fight = Int(b, "levelId"));
                copy.Count++;
                return Ok("Copies", new[] { copy });
            });
            // Settles the fight begun: stars kept at their best, 100 gold a star, the next copy reached.
            Route("battleSettleHandler.battleSettle", (p, s, b) =>
            {
                int[] args = Ints(b, "args");
                if (args.Length < 2 || args[0] != s.Fight || s.Fight == 0)
                {
                    return Error(303);
                }
                s.Fight = 0;
                CopyRecord copy = Copy(s, args[0]);
                copy.Star = Math.Max(copy.Star, args[1]);
                if (args[1] > 0)
                {
                    p.Gold += 100 * args[1];
                    if (copy.Id < 20000) p.DupNow = Math.Max(p.DupNow, copy.Id + 1);
                    else if (copy.Id < 30000) p.DiffProgress = Math.Max(p.DiffProgress, copy.Id + 1);
                    else p.SuperProgress = Math.Max(p.SuperProgress, copy.Id + 1);
                }
                return Ok("player", p, "Copies", new[] { copy });
            });
            Route("pvpHandler.ancientFight", (p, s, b) => Ok("AncientFights", ++s.AncientFights));

            Route("mailHandler.getMailData", (p, s, b) => Ok("Mails", s.Mails));
            Route("mailHandler.receiveMail", (p, s, b) => TakeMails(p, s, m => m["Id"] == Int(b, "mailId")));
            Route("mailHandler.receiveAllMail", (p, s, b) => TakeMails(p, s, m => true));

            Route("rouletteHandler.getRoulette", (p, s, b) => Ok("Roulette", new { Turns = s.RouletteTurns }));
            // A turn costs 10 diamonds and wins 50 to 400 gold, round the wheel's eight slots.
            Route("rouletteHandler.turnOneRoulette", (p, s, b) => Buy(p, 10, 0, () =>
            {
                int prize = (s.RouletteTurns++ % 8 + 1) * 50;
                p.Gold += prize;
                return Ok("player", p, "Roulette", new { Turns = s.RouletteTurns, Prize = prize });
            }));

            // A soldier is named by its keyId; a locked one is not sold; a sale gives 100 gold.
            Route("soldierHandler.sellSoldier", (p, s, b) =>
            {
                Dictionary<string, int> soldier = Soldier(p, Int(b, "soldierId"));
                if (soldier == null || soldier.GetValueOrDefault("lock") == 1)
                {
                    return Error(soldier == null ? 304 : 303);
                }
                p.Soldiers.Remove(soldier);
                p.Gold += 100;
                return Ok("player", p, "soldiers", p.Soldiers);
            });
            Route("soldierHandler.updateLockState", (p, s, b) =>
            {
                Dictionary<string, int> soldier = Soldier(p, Int(b, "soldierId"));
                if (soldier == null)
                {
                    return Error(304);
                }
                soldier["lock"] = 1 - soldier.GetValueOrDefault("lock");
                return Ok("soldiers", p.Soldiers);
            });
            // An item sells for 10 gold.
            Route("itemHandler.sellItem", (p, s, b) =>
            {
                int id = Int(b, "itemId"), num = Int(b, "num");
                if (num <= 0 || s.Items.GetValueOrDefault(id) < num)
                {
                    return Error(304);
                }
                if ((s.Items[id] -= num) == 0)
                {
                    s.Items.Remove(id);
                }
                p.Gold += 10 * num;
                return Ok("player", p, "Items", s.Items);
            });

            Route("equipmentHandler.putOnEquipment", (p, s, b) => Equip(p, s, b, e => Soldier(p, Int(b, "soldierId")) != null, Int(b, "soldierId")));
            Route("equipmentHandler.putOffEquipment", (p, s, b) => Equip(p, s, b, e => e["Soldier"] == Int(b, "soldierId"), 0));
            // An upgrade costs 100 gold a level.
            Route("equipmentHandler.upgradeEquipment", (p, s, b) =>
            {
                Dictionary<string, int> e = Find(s.Equipment, Int(b, "equipmentId"));
                return e == null ? Error(304) : Buy(p, 0, 100 * e["Level"], () =>
                {
                    e["Level"]++;
                    return Ok("player", p, "Equipment", s.Equipment);
                });
            });
            // A transfer moves the level to the target; the source goes back to level 1.
            Route("equipmentHandler.transferEquipment", (p, s, b) =>
            {
                Dictionary<string, int> from = Find(s.Equipment, Int(b, "equipmentId")), to = Find(s.Equipment, Int(b, "equipmentTargetId"));
                if (from == null || to == null || from == to)
                {
                    return Error(304);
                }
                to["Level"] = from["Level"];
                from["Level"] = 1;
                return Ok("Equipment", s.Equipment);
            });

            Route("pvpHandler.pvpShop", (p, s, b) => Shop(p, s, "pvp", Int(b, "refresh")));
            Route("pvpHandler.pvpBuy", (p, s, b) => ShopBuy(p, s, "pvp", Int(b, "goodId")));
            Route("cardShopHandler.cardShop", (p, s, b) => Shop(p, s, "card", Int(b, "value")));
            Route("cardShopHandler.cardBuy", (p, s, b) => ShopBuy(p, s, "card", Int(b, "goodId")));
            Route("cardShopHandler.reviewCardShop", (p, s, b) => Shop(p, s, "review", Int(b, "value")));
            Route("cardShopHandler.reviewCardBuy", (p, s, b) => ShopBuy(p, s, "review", Int(b, "goodId")));

            // Both teams may hold only the player's soldiers (keyIds; 0 an empty slot).
            Route("teamHandler.saveFormation", (p, s, b) =>
            {
                int[] a = Ints(b, "teamA"), t = Ints(b, "teamB");
                if (a.Concat(t).Any(k => k != 0 && Soldier(p, k) == null))
                {
                    return Error(304);
                }
                s.Formation = new Dictionary<string, object> { { "mainTeam", Int(b, "mainTeam") }, { "teamA", a }, { "teamB", t } };
                return Ok("Formation", s.Formation);
            });
            // A name of 1 to 12 characters that no other player has.
            Route("playerHandler.playerNameData", (p, s, b) =>
            {
                string name = b.TryGetProperty("name", out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString().Trim() : "";
                if (name.Length == 0 || name.Length > 12)
                {
                    return Error(304);
                }
                if (m_Players.Values.Any(o => o != p && o.Nick == name))
                {
                    return Error(303);
                }
                p.Nick = name;
                return Ok("player", p);
            });
            Route("commonHandler.getFriendInfoData", (p, s, b) => Ok("Friends", s.Friends));
            // A notify from the platform side: the player named by GUID shared, liked or invited.
            routes["connector.taskHandler.shareGameTask"] = (session, b) =>
            {
                PlayerState p;
                if (m_Players.TryGetValue(b.GetProperty("GUID").GetString(), out p) && !p.Script.Tasks.Contains(Int(b, "TYPE")))
                {
                    p.Script.Tasks.Add(Int(b, "TYPE"));
                }
                return null;
            };
            // What is new: the login rewards reached and not claimed, the tasks done and the mails.
            Route("versionHandler.version", (p, s, b) => Ok("VersionData", new
            {
                activityVersion = Enumerable.Range(1, p.LoginDays).Count(d => !p.Claimed.Contains(d)),
                taskVersion = s.Tasks.Count,
                mailVersion = s.Mails.Count
            }));
        }

        // A route of the player the session entered as.
        void Route(string name, Func<PlayerState, ScriptState, JsonElement, Dictionary<string, object>> handler)
        {
            routes["connector." + name] = (session, body) => session.guid == null ? Error(202) : handler(m_Players[session.guid], m_Players[session.guid].Script, body);
        }

        static Dictionary<string, object> Ok(params object[] pairs)
        {
            Dictionary<string, object> answer = new Dictionary<string, object> { { "ErrCode", -1 } };
            for (int i = 0; i < pairs.Length; i += 2)
            {
                answer[(string)pairs[i]] = pairs[i + 1];
            }
            return answer;
        }

        // Takes the cost, then does the purchase; too few diamonds or too little gold refuses it.
        static Dictionary<string, object> Buy(PlayerState p, int diamond, int gold, Func<Dictionary<string, object>> purchase)
        {
            if (p.Diamond < diamond || p.Gold < gold)
            {
                return Error(p.Diamond < diamond ? 301 : 302);
            }
            p.Diamond -= diamond;
            p.Gold -= gold;
            return purchase();
        }

        static int Int(JsonElement body, string key)
        {
            return body.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? (int)v.GetDouble() : 0;
        }

        // A list of numbers; what is not a number reads 0.
        static int[] Ints(JsonElement body, string key)
        {
            return body.TryGetProperty(key, out JsonElement v) && v.ValueKind == JsonValueKind.Array
                ? v.EnumerateArray().Select(e => e.ValueKind == JsonValueKind.Number ? (int)e.GetDouble() : 0).ToArray() : new int[0];
        }

        static object MCard(ScriptState s)
        {
            return new { EndTime = s.MCardEnd };
        }

        static object VIP(ScriptState s)
        {
            return new { Level = s.VIP };
        }

        static object Fund(ScriptState s)
        {
            return new { Bought = s.FundBought, Taken = s.FundTaken };
        }

        static CopyRecord Copy(ScriptState s, int id)
        {
            if (!s.Copies.ContainsKey(id))
            {
                s.Copies[id] = new CopyRecord { Id = id };
            }
            return s.Copies[id];
        }

        static Dictionary<string, int> Find(List<Dictionary<string, int>> list, int id)
        {
            return list.Find(d => d["Id"] == id);
        }

        static Dictionary<string, int> Soldier(PlayerState p, int keyId)
        {
            return p.Soldiers.Find(d => d["keyId"] == keyId);
        }

        // Takes the gold of the mails chosen; none is a refusal.
        static Dictionary<string, object> TakeMails(PlayerState p, ScriptState s, Predicate<Dictionary<string, int>> chosen)
        {
            List<Dictionary<string, int>> taken = s.Mails.FindAll(chosen);
            if (taken.Count == 0)
            {
                return Error(304);
            }
            s.Mails.RemoveAll(chosen);
            p.Gold += taken.Sum(m => m["Gold"]);
            return Ok("player", p, "Mails", s.Mails);
        }

        // Puts the equipment on soldier (0: takes it off) when allowed holds.
        static Dictionary<string, object> Equip(PlayerState p, ScriptState s, JsonElement b, Predicate<Dictionary<string, int>> allowed, int soldier)
        {
            Dictionary<string, int> e = Find(s.Equipment, Int(b, "equipmentId"));
            if (e == null || !allowed(e))
            {
                return Error(304);
            }
            e["Soldier"] = soldier;
            return Ok("Equipment", s.Equipment);
        }

        // Goods 1 to 3 of a shop, each bought once until a refresh (10 diamonds). Good n costs 10n diamonds for
        // 100n gold, in the pvp shop 100n gold for 10n diamonds.
        static Dictionary<string, object> Shop(PlayerState p, ScriptState s, string shop, int refresh)
        {
            Func<Dictionary<string, object>> list = () => Ok("Shop", Enumerable.Range(1, 3).Select(n => new
            {
                Id = n,
                Price = Price(shop, n),
                CanBuyNum = 1 - Bought(s, shop).GetValueOrDefault(n),
                Goods = new[] { Good(shop, n) },
            }));
            return refresh != 1 ? list() : Buy(p, 10, 0, () =>
            {
                s.Bought.Remove(shop);
                return list();
            });
        }

        // The answer is a NetCardBuy: the good's new state, what it gave and the new totals.
        static Dictionary<string, object> ShopBuy(PlayerState p, ScriptState s, string shop, int id)
        {
            if (id < 1 || id > 3 || Bought(s, shop).GetValueOrDefault(id) > 0)
            {
                return Error(id < 1 || id > 3 ? 304 : 303);
            }
            bool pvp = shop == "pvp";
            return Buy(p, pvp ? 0 : Price(shop, id), pvp ? Price(shop, id) : 0, () =>
            {
                Dictionary<string, int> good = Good(shop, id);
                p.Gold += good["Type"] == 3 ? good["Num"] : 0;
                p.Diamond += good["Type"] == 2 ? good["Num"] : 0;
                Bought(s, shop)[id] = 1;
                Dictionary<string, object> answer = Ok("Id", id, "CanBuyNum", 0, "State", 1, "Goods", new[] { good }, "Gold", p.Gold, "Diamond", p.Diamond, "VIPInfo", VIP(s));
                // A card shop's answer is applied by the script's LuaHelper.DealWithCardShop (or DealWithCardReviewShop), which
                // reports the spending and adds the goods; the PVP shop's has no handler and is applied on arrival.
                if (pvp)
                {
                    answer["player"] = p;
                }
                return answer;
            });
        }

        static int Price(string shop, int n)
        {
            return shop == "pvp" ? 100 * n : 10 * n;
        }

        // A CommonItem: Type 2 diamonds, 3 gold.
        static Dictionary<string, int> Good(string shop, int n)
        {
            return shop == "pvp"
                ? new Dictionary<string, int> { { "Type", 2 }, { "KeyId", 0 }, { "Num", 10 * n } }
                : new Dictionary<string, int> { { "Type", 3 }, { "KeyId", 0 }, { "Num", 100 * n } };
        }

        static Dictionary<int, int> Bought(ScriptState s, string shop)
        {
            if (!s.Bought.ContainsKey(shop))
            {
                s.Bought[shop] = new Dictionary<int, int>();
            }
            return s.Bought[shop];
        }
    }
}
