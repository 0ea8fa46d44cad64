/// <summary>
/// The new-player guide. currentId is the running guide step, 0 when no guide runs.
/// </summary>
public class GuideHelpManager
{
    private static GuideHelpManager m_Instance;

    public int currentId = 0;

    public static GuideHelpManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new GuideHelpManager();
        }
        return m_Instance;
    }
}
