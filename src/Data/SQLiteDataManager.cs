using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;
using UnityEngine;

/// <summary>
/// The game's tables: an SQLite database built in memory from the shipped config.sql, read by key.
/// </summary>
public class SQLiteDataManager
{
    private static SQLiteDataManager m_Instance;
    private SqliteConnection m_Connection;

    private List<string> m_ShieldWords;

    public static SQLiteDataManager GetInstance()
    {
        if (m_Instance == null)
        {
            m_Instance = new SQLiteDataManager();
        }
        return m_Instance;
    }

    /// <summary>
    /// Rows of a query as T, each column set on the public field of its name; values bind to $1, $2...
    /// </summary>
    public List<T> Query<T>(string sql, params object[] args) where T : new()
    {
        if (m_Connection == null)
        {
            m_Connection = new SqliteConnection("Data Source=:memory:");
            m_Connection.Open();
            SqliteCommand load = m_Connection.CreateCommand();
            load.CommandText = File.ReadAllText(Application.dataPath + "/config.sql");
            load.ExecuteNonQuery();
        }
        SqliteCommand command = m_Connection.CreateCommand();
        command.CommandText = sql;
        for (int i = 0; i < args.Length; i++)
        {
            command.Parameters.AddWithValue("$" + (i + 1), args[i]);
        }
        List<T> rows = new List<T>();
        using (SqliteDataReader reader = command.ExecuteReader())
        {
            while (reader.Read())
            {
                T row = new T();
                for (int c = 0; c < reader.FieldCount; c++)
                {
                    FieldInfo field = typeof(T).GetField(reader.GetName(c));
                    if (field != null && !reader.IsDBNull(c))
                    {
                        field.SetValue(row, Convert.ChangeType(reader.GetValue(c), field.FieldType));
                    }
                }
                rows.Add(row);
            }
        }
        return rows;
    }

    /// <summary>
    /// The row of table with the id; null if there is none.
    /// </summary>
    public T Row<T>(string table, int id) where T : new()
    {
        return Query<T>("SELECT * FROM " + table + " WHERE Id = $1", id).FirstOrDefault();
    }

    public Miscellaneous GetMiscellData(int id)
    {
        return Row<Miscellaneous>("Miscellaneous", id);
    }

    /// <summary>
    /// The copy (level) by id; null if there is none.
    /// </summary>
    public CopiesDB GetCopiesDBData(int id)
    {
        return Row<CopiesDB>("CopiesDB", id);
    }

    /// <summary>
    /// True when every character of the name is in a NameChar range and the name holds no shielded word.
    /// </summary>
    public bool GetCheckNameResult(string name)
    {
        List<NameCharDB> ranges = Query<NameCharDB>("SELECT * FROM NameChar");
        return name.All(c => ranges.Exists(r => r.First[0] <= c && c <= r.Last[0]))
            && !GetShieldWords().Exists(word => name.Contains(word, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>
    /// The text with every shielded word, in any case, replaced by as many '*'.
    /// </summary>
    public string ShieldWords(string text)
    {
        foreach (string word in GetShieldWords())
        {
            text = text.Replace(word, new string('*', word.Length), StringComparison.OrdinalIgnoreCase);
        }
        return text;
    }

    private List<string> GetShieldWords()
    {
        if (m_ShieldWords == null)
        {
            m_ShieldWords = Query<ShieldWordDB>("SELECT Word FROM ShieldWord").ConvertAll(row => row.Word);
        }
        return m_ShieldWords;
    }
}
