using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The loading tip: its child "Tip" is shown while any loading event is registered; the tip's own object
/// stays active, so network waits time out and call their handler. Made on first use and kept across scenes.
/// </summary>
public class LoadingDataTip : MonoBehaviour
{
    private static LoadingDataTip m_Instance;
    private Dictionary<string, LoadingDataBase> m_Events = new Dictionary<string, LoadingDataBase>();
    private EventListener m_NetListener;
    public GameObject tip;

    public static LoadingDataTip Instance
    {
        get
        {
            if (m_Instance == null)
            {
                GameObject go = new GameObject("LoadingDataTip");
                DontDestroyOnLoad(go);
                m_Instance = go.AddComponent<LoadingDataTip>();
            }
            return m_Instance;
        }
    }

    void Awake()
    {
        m_Instance = this;
        tip = new GameObject("Tip");
        tip.transform.SetParent(transform);
        tip.SetActive(false);
    }

    public void RegisterLoadingEvent(string eventName)
    {
        RegisterLoadingEvent(eventName, LoadingDataBase.Create(eventName));
    }

    /// <summary>
    /// Registering a name again replaces its data.
    /// </summary>
    public void RegisterLoadingEvent(string eventName, LoadingDataBase data)
    {
        m_Events[eventName] = data;
        tip.SetActive(true);
    }

    public void UnRegisterLoadingEvent(string eventName)
    {
        m_Events.Remove(eventName);
        tip.SetActive(m_Events.Count > 0);
    }

    void Update()
    {
        foreach (KeyValuePair<string, LoadingDataBase> item in new List<KeyValuePair<string, LoadingDataBase>>(m_Events))
        {
            LoadingNetEventData data = item.Value as LoadingNetEventData;
            if (data == null)
            {
                continue;
            }
            data.timeout -= Time.deltaTime;
            if (data.timeout <= 0 && m_Events.Remove(item.Key))
            {
                tip.SetActive(m_Events.Count > 0);
                if (data.onTimeout != null)
                {
                    data.onTimeout();
                }
            }
        }
    }

    /// <summary>
    /// In game (after login) the tip follows the connection: a wait while connecting, the connect
    /// box when the connection fails or closes.
    /// </summary>
    public void AddListenerNetwork()
    {
        ClearListenerNetwork();
        m_NetListener = EventDispatcher.GetInstance().RegisterCustomEventListener(CGNetConst.NETWORK_STATE_CHANGE, OnNetworkState);
    }

    public void ClearListenerNetwork()
    {
        if (m_NetListener != null)
        {
            EventDispatcher.GetInstance().UnRegisterCustomEventListener(m_NetListener);
            m_NetListener = null;
        }
    }

    void OnNetworkState(EventCustom ev)
    {
        int state = ev.GetInt("StateCode");
        // 104 (a request waiting) leaves the tip as it is.
        if (state == 101 || state == 106)
        {
            RegisterLoadingEvent(CGNetConst.NETWORK_WAITING, LoadingNetEventData.Create(CGNetConst.NETWORK_WAITING, 8f, ShowConnectBox));
        }
        else if (state != 104)
        {
            UnRegisterLoadingEvent(CGNetConst.NETWORK_WAITING);
            if (state == 103 || state == 105)
            {
                ShowConnectBox();
            }
        }
    }

    /// <summary>
    /// Tells the player the connection is lost; confirming logs in again.
    /// </summary>
    public void ShowConnectBox()
    {
        UIMessageBox.ShowMessageWithOneButton("@connectFail", (bool result, string input) =>
        {
            if (result)
            {
                PlayerLogin.Connect();
            }
        });
    }
}
