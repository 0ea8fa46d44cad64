using System.Collections.Generic;

/// <summary>
/// The player's month card: the server time it runs to (0 if never bought).
/// </summary>
public class MCardData
{
    public long EndTime;
}

/// <summary>
/// The player's growth fund: bought or not, and the ids of the level rewards taken.
/// </summary>
public class FundData
{
    public bool Bought;
    public List<int> Taken = new List<int>();
}
