using UnityEngine;

/// <summary>
/// The server's clock, in seconds: the time the server gave, run on from the game clock.
/// </summary>
public static class PublicTimer
{
    private static long m_ServerTime;
    private static float m_ResetAt;

    public static void ResetServerTime(long serverTime)
    {
        m_ServerTime = serverTime;
        m_ResetAt = Time.time;
    }

    public static long GetServerTime()
    {
        return m_ServerTime + (long)(Time.time - m_ResetAt);
    }
}
