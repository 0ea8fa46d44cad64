using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A message box with one button, the OK button confirming it. A text starting with '@' is a localization key.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    public delegate void MessageBoxCallback(bool result, string input);

    public UILabel contentLabel;
    public GameObject confirmButton;
    private MessageBoxCallback m_Callback;

    public static void ShowInfoBox(string content)
    {
        Show(content, null);
    }

    /// <summary>
    /// The text of a server's error code from the ErrorCode table, in the current language if it has one;
    /// the bare code if the table has none.
    /// </summary>
    public static void ShowErrorCodeBox(int errorCode)
    {
        List<ErrorCodeDB> rows = SQLiteDataManager.GetInstance().Query<ErrorCodeDB>(
            "SELECT Text FROM ErrorCode WHERE Id = $1 ORDER BY Language = $2 DESC LIMIT 1", errorCode, Localization.language ?? string.Empty);
        Show(rows.Count > 0 ? rows[0].Text : errorCode.ToString(), null);
    }

    public static void ShowMessageWithOneButton(string content, MessageBoxCallback callback)
    {
        Show(content, callback);
    }

    private static void Show(string content, MessageBoxCallback callback)
    {
        GameObject go = new GameObject("UIMessageBox");
        UIMessageBox box = go.AddComponent<UIMessageBox>();
        box.contentLabel = go.AddComponent<UILabel>();
        box.contentLabel.text = content.StartsWith("@") ? Localization.Get(content.Substring(1)) : content;
        box.m_Callback = callback;
        box.confirmButton = new GameObject("ConfirmButton");
        box.confirmButton.transform.SetParent(go.transform);
        UIEventListener.Get(box.confirmButton).onClick = button => box.OnConfirmButtonClick();
    }

    public void OnConfirmButtonClick()
    {
        if (m_Callback != null)
        {
            m_Callback(true, string.Empty);
        }
        Destroy(gameObject);
    }
}
