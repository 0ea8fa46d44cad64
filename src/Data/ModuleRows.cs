/// <summary>
/// The boss on show.
/// </summary>
public class BossShowData
{
}

/// <summary>
/// A place in a ranking (the player's own endless-mode rank).
/// </summary>
public class RankBase
{
}

/// <summary>
/// The player's record of a copy: best stars won (0 none) and fights begun.
/// </summary>
public class NormalCopiesData
{
    public int Id;
    public int Star;
    public int Count;
}

/// <summary>
/// A notice from the game's operator.
/// </summary>
public class VeNoticeData
{
}

/// <summary>
/// Counts of new activities, tasks and mails since last looked at.
/// </summary>
public class VersionData
{
    public int activityVersion;
    public int taskVersion;
    public int mailVersion;
}
