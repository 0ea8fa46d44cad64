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
/// The player's record of a normal copy.
/// </summary>
public class NormalCopiesData
{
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
