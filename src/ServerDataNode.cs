/*
 * Shows one server's name and state icon. When clicking is allowed, a click makes that server
 * LoginController's selection, unless the server is under maintenance.
 */
using UnityEngine;

public class ServerDataNode : MonoBehaviour
{
	public UILabel m_ServerName;
	public UISprite m_ServerState;
	public bool m_OnClickSelf=true;
	ServerData m_ServerData;

	void Start()
	{

	}

	private void Reset()
	{
		m_ServerName.text = string.Empty;
		m_ServerState.gameObject.SetActive(false);
	}

	public void Refresh(ServerData serverData)
	{
		// Reset clears the old name and icon first, so a null server leaves the entry blank.
		Reset();
		m_ServerData = serverData;
		UpdateInfo();
	}

	private void UpdateInfo()
	{
		if (m_ServerData == null)
		{
			return;
		}

		m_ServerName.text = m_ServerData.Name;

		if (m_ServerData.State == ServerState.Hot)
		{
			m_ServerState.spriteName = "Login_6";
		}
		else if (m_ServerData.State == ServerState.Maintain)
		{
			m_ServerState.spriteName = "Login_8";
		}
		else if (m_ServerData.State == ServerState.New)
		{
			m_ServerState.spriteName = "Login_9";
		}
		else
		{
			// Any state other than Hot, Maintain or New gets the "Login_7" icon.
			m_ServerState.spriteName = "Login_7";
		}
		m_ServerState.gameObject.SetActive(true);
	}

	void OnClick()
	{
		// With m_OnClickSelf false, the entry only displays its server and ignores clicks.
		if(m_OnClickSelf&&m_ServerData!=null&&m_ServerData.State!=ServerState.Maintain)
		{
			LoginController.Instance.Refresh(m_ServerData);
		}
	}
}
