using System.Collections.Generic;

/// <summary>
/// The tables read by key: miscellaneous values, copies, and the words names may not hold.
/// </summary>
public class SQLiteDataManager
{
    private static SQLiteDataManager m_Instance;

    private Dictionary<int, Miscellaneous> m_Miscell = new Dictionary<int, Miscellaneous>();
    private Dictionary<int, CopiesDB> m_Copies = new Dictionary<int, CopiesDB>();
    private List<string> m_ShieldWords = new List<string>();

    public static SQLiteDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new SQLiteDataManager();
        }
        return m_Instance;
    }

    public Miscellaneous GetMiscellData(int id)
    {
        Miscellaneous data;
        m_Miscell.TryGetValue(id, out data);
        return data;
    }

    public CopiesDB GetCopiesDBData(int id)
    {
        CopiesDB data;
        m_Copies.TryGetValue(id, out data);
        return data;
    }

    /// <summary>
    /// True when the name holds no shielded word.
    /// </summary>
    public bool GetCheckNameResult(string name)
    {
        return !m_ShieldWords.Exists(word => name.Contains(word));
    }

    /// <summary>
    /// The text with every shielded word replaced by as many '*'.
    /// </summary>
    public string ShieldWords(string text)
    {
        foreach (string word in m_ShieldWords)
        {
            text = text.Replace(word, new string('*', word.Length));
        }
        return text;
    }
}
