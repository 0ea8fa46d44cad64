using UnityEngine;

/// <summary>
/// A message box with one button. A text starting with '@' is a localization key.
/// </summary>
public class UIMessageBox : MonoBehaviour
{
    public delegate void MessageBoxCallback(bool result, string input);

    public UILabel contentLabel;
    private MessageBoxCallback m_Callback;

    public static void ShowInfoBox(string content)
    {
        Show(content, null);
    }

    public static void ShowErrorCodeBox(int errorCode)
    {
        Show("@ErrorCode_" + errorCode, null);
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
