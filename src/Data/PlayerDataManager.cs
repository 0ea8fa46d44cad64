using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The player's data that the server sends: soldiers, copies progress, shop and notices.
/// </summary>
public class PlayerDataManager
{
    private static PlayerDataManager m_Instance;

    private long m_ServerTime;
    private float m_ServerTimeAt;
    private List<PlayerSoldier> m_PlayerSoldiers = new List<PlayerSoldier>();
    private Dictionary<int, NormalCopiesData> m_NormalCopies = new Dictionary<int, NormalCopiesData>();
    private List<object> m_FriendApply = new List<object>();

    public ModuleData<BossShowData> bossShowData = new ModuleData<BossShowData>();
    public ModuleData<RankBase> EndLessOwnRank = new ModuleData<RankBase>();
    public ModuleData<VeNoticeData> veNoticeData = new ModuleData<VeNoticeData>();
    public ModuleData<VersionData> VersionData = new ModuleData<VersionData>();
    public ModuleDataList<CommonItem> CardShopData = new ModuleDataList<CommonItem>();
    public ModuleDataList<CommonItem> CardReviewShopData = new ModuleDataList<CommonItem>();
    // Script requests: VIP, month card and fund from the activity answers.
    public ModuleData<VIPInfo> VIPInfo = new ModuleData<VIPInfo>();
    public ModuleData<MCardData> MCardData = new ModuleData<MCardData>();
    public ModuleData<FundData> FundData = new ModuleData<FundData>();
    private static readonly JsonSerializerOptions s_Fields = new JsonSerializerOptions { IncludeFields = true };

    public static PlayerDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new PlayerDataManager();
        }
        return m_Instance;
    }

    public PlayerDataManager()
    {
        // No version counted yet: nothing is new.
        VersionData.Value = new VersionData();
    }

    /// <summary>
    /// The server's time as last given, in seconds.
    /// </summary>
    public void SetServerTime(long serverTime)
    {
        m_ServerTime = serverTime;
        m_ServerTimeAt = Time.time;
    }

    /// <summary>
    /// The server's time now: the time given, run on from the game clock.
    /// </summary>
    public long GetServerCurrentTime()
    {
        return m_ServerTime + (long)(Time.time - m_ServerTimeAt);
    }

    /// <summary>
    /// Takes the player's data a connector message carries, before the message is handed out: serverTime,
    /// player (the PlayerInfo fields it names) and soldiers (the whole list, with the keys of the teams each is in).
    /// </summary>
    public void Apply(JsonElement body)
    {
        JsonElement value;
        if (body.ValueKind != JsonValueKind.Object)
        {
            return;
        }
        if (body.TryGetProperty("serverTime", out value))
        {
            SetServerTime(value.GetInt64());
        }
        if (body.TryGetProperty("player", out value))
        {
            Fill(ManagerHelper.GetGameDataManager().GetPlayerInfo(), value);
        }
        if (body.TryGetProperty("soldiers", out value))
        {
            m_PlayerSoldiers.Clear();
            foreach (JsonElement soldier in value.EnumerateArray())
            {
                PlayerSoldier owned = PlayerSoldier.Create(soldier.GetProperty("id").GetInt32(), soldier.GetProperty("keyId").GetInt32());
                JsonElement teams;
                if (soldier.TryGetProperty("teams", out teams))
                {
                    owned.GetOwnTeamKeyIdList().AddRange(teams.Deserialize<List<int>>());
                }
                m_PlayerSoldiers.Add(owned);
            }
        }
        // Script requests: activity data, data versions and the copies' records (fights and settlements).
        Read(body, "VIPInfo", VIPInfo);
        Read(body, "MCard", MCardData);
        Read(body, "Fund", FundData);
        Read(body, "VersionData", VersionData);
        if (body.TryGetProperty("Copies", out value))
        {
            foreach (NormalCopiesData copies in value.Deserialize<List<NormalCopiesData>>(s_Fields))
            {
                m_NormalCopies[copies.Id] = copies;
            }
        }
        // Lottery counters (LotteryTimeData fields) and the seven-day login days.
        if (body.TryGetProperty("lottery", out value))
        {
            Fill(ManagerHelper.GetGameDataManager().GetLotteryTimeData(), value);
        }
        if (body.TryGetProperty("login7Day", out value))
        {
            ManagerHelper.GetGameDataManager().SetLogin7Day(value.GetInt32());
        }
    }

    private static void Read<T>(JsonElement body, string key, ModuleData<T> data)
    {
        JsonElement value;
        if (body.TryGetProperty(key, out value))
        {
            data.Value = value.Deserialize<T>(s_Fields);
        }
    }

    /// <summary>
    /// Sets each public field of target that values names.
    /// </summary>
    private static void Fill(object target, JsonElement values)
    {
        foreach (JsonProperty property in values.EnumerateObject())
        {
            FieldInfo field = target.GetType().GetField(property.Name);
            if (field != null)
            {
                field.SetValue(target, property.Value.Deserialize(field.FieldType));
            }
        }
    }

    public List<PlayerSoldier> GetPlayerSoldiers()
    {
        return m_PlayerSoldiers;
    }

    /// <summary>
    /// The player's record of a copy; null if not played.
    /// </summary>
    public NormalCopiesData GetNormalCopiesData(int copiesId)
    {
        NormalCopiesData data;
        m_NormalCopies.TryGetValue(copiesId, out data);
        return data;
    }

    /// <summary>
    /// Friend requests waiting for an answer.
    /// </summary>
    public List<object> GetFriendApplyDate()
    {
        return m_FriendApply;
    }
}
