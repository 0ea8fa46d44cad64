/// <summary>
/// Power comes back one point every recoverSeconds, counted on the server clock from the start of
/// the timer.
/// </summary>
public class PowRecover
{
    private static PowRecover m_Instance;

    public int recoverSeconds = 300;
    private long m_StartTime;

    public static PowRecover Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new PowRecover();
            }
            return m_Instance;
        }
    }

    public void StartPowRecoverTimer()
    {
        m_StartTime = PublicTimer.GetServerTime();
    }

    /// <summary>
    /// Seconds until the next point.
    /// </summary>
    public int GetNextRecoverTime()
    {
        return recoverSeconds - (int)((PublicTimer.GetServerTime() - m_StartTime) % recoverSeconds);
    }
}

/// <summary>
/// The same for the arena's own power.
/// </summary>
public class ArenaPowRecover : PowRecover
{
    private static ArenaPowRecover m_Arena;

    public static ArenaPowRecover GetPowRecover()
    {
        if (m_Arena == null)
        {
            m_Arena = new ArenaPowRecover();
        }
        return m_Arena;
    }
}
