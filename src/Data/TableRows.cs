
/// <summary>
/// A lottery draw. isFree is not a column: the lottery screen sets it while a free draw is due.
/// </summary>
public class LotteryBaseDB
{
    public int Id;
    public string Name;
    public int SN;
    public int Open;
    public int Type;
    // Draws a day, -1 for no limit.
    public int Time;
    public int Quantity;
    // Seconds between free draws.
    public int Countdown;
    public int CostType;
    public int Cost;
    public int DiscCost;
    public bool isFree;
}

public class EquipmentDataDB
{
    public string Name;
    public string Icon;
    public int Star;
    // Attribute names ("-1" for none) and their values.
    public string Attributes1;
    public string Attributes2;
    public string Attributes3;
    public double Value1;
    public double Value2;
    public double Value3;
}

/// <summary>
/// A layout change for a child of a prefab in one language: Type 0 font size, 1 width, 2 local y.
/// </summary>
public class LangageStructDB
{
    public string Name;
    public int Type;
    public int Value;
}

public class SoldierBase
{
    public int Id;
    public string Name;
    public int Star;
    public int ModelId;

    public SoldierModel GetModelData()
    {
        return SQLiteDataManager.GetInstance().Row<SoldierModel>("SoldierModel", ModelId);
    }
}

/// <summary>
/// The look of a soldier: skeleton name and grade.
/// </summary>
public class SoldierModel
{
    public string Skl;
    public int Grade;
}

public class PropSkill
{
    public string Name;
}

public class ItemInfoData
{
    public string Name;
    public string Icon;
    public string AtlasName;
    public int Star;
}

/// <summary>
/// An item a stage can drop.
/// </summary>
public class CopiesItem
{
    public int Id;
}

/// <summary>
/// A copy (level): its chapter, difficulty and kind (CopiesType 1: a boss level).
/// </summary>
public class CopiesDB
{
    public int Id;
    public int DupChap;
    public int DupDiff;
    public int CopiesType;
}

/// <summary>
/// A miscellaneous setting by id.
/// </summary>
public class Miscellaneous
{
    public int Value;
}

/// <summary>
/// The text of a server error code in one language.
/// </summary>
public class ErrorCodeDB
{
    public string Text;
}

public class ShieldWordDB
{
    public string Word;
}

/// <summary>
/// Characters First to Last (one character each) may be in a name.
/// </summary>
public class NameCharDB
{
    public string First;
    public string Last;
}

/// <summary>
/// The player level at which a game system opens.
/// </summary>
public class SystemOpenDB
{
    public int Level;
}
