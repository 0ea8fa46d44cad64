using System.Collections.Generic;

/// <summary>
/// The player's profile.
/// </summary>
public class PlayerInfo
{
    public int Id;
    public string GUID;
    public string Nick;
    public int Level;
    public int ServerId;
    public long CreateTime;
    public long LastTime;
    public int Diamond;
    public int Gold;
    // Paid today and this month, checked against ConfigManager's limits for SMS payment.
    public double DailyExpense;
    public double MonthExpense;
    // Highest copy reached in normal, hard (20000 + n) and super (30000 + n) difficulty.
    public int DupNow;
    public int DiffProgress;
    public int SuperProgress;
}

/// <summary>
/// A soldier the player owns: id is its table id, keyId the player's own key for it.
/// </summary>
public class PlayerSoldier
{
    public int id;
    public int keyId;
    private List<int> m_OwnTeamKeyIds = new List<int>();

    /// <summary>
    /// An id of -1 takes the table id of the owned soldier with keyId.
    /// </summary>
    public static PlayerSoldier Create(int id, int keyId)
    {
        if (id == -1)
        {
            PlayerSoldier owned = PlayerDataManager.GetInstance().GetPlayerSoldiers().Find(s => s.keyId == keyId);
            if (owned != null)
            {
                id = owned.id;
            }
        }
        PlayerSoldier soldier = new PlayerSoldier();
        soldier.id = id;
        soldier.keyId = keyId;
        return soldier;
    }

    /// <summary>
    /// Keys of the teams this soldier is in.
    /// </summary>
    public List<int> GetOwnTeamKeyIdList()
    {
        return m_OwnTeamKeyIds;
    }
}

/// <summary>
/// An item given or bought: Type is the kind (2 diamond, 3 gold...), KeyId what, Num how many.
/// </summary>
public class CommonItem
{
    public int Type;
    public int KeyId;
    public int Num;
}

/// <summary>
/// A day of the seven-day login reward; GetR is 1 while it can be taken, 0 once taken.
/// </summary>
public class RewardInfo
{
    public int Day;
    public int GetR;
    public int ItemType;
    public int ItemId;
    public int ItemNum;
}

/// <summary>
/// Lottery draws used today and the server time of the last free draw, per draw kind.
/// </summary>
public class LotteryTimeData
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
    public int SoldierSuperCount;
}
