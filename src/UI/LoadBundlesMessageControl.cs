using System;
using UnityEngine;

/// <summary>
/// Asks before a download over a mobile network; confirming starts it.
/// </summary>
public class LoadBundlesMessageControl : MonoBehaviour
{
    public UILabel contentLabel;
    public GameObject confirmButton;
    private Action m_OnConfirm;

    void Start()
    {
        UIEventListener.Get(confirmButton).onClick = go => OnConfirmButtonClick();
    }

    public void SetData(string content, Action onConfirm)
    {
        contentLabel.text = content;
        m_OnConfirm = onConfirm;
    }

    public void OnConfirmButtonClick()
    {
        if (m_OnConfirm != null)
        {
            m_OnConfirm();
        }
        Destroy(gameObject);
    }
}
