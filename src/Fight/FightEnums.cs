namespace Fight
{
    /// <summary>
    /// The lane of a battle; NONE stands for any lane.
    /// </summary>
    public enum TrackLine
    {
        NONE = 0
    }

    /// <summary>
    /// The side of a battle.
    /// </summary>
    public enum Camp
    {
        Left = 0,
        Right = 1
    }
}
