/*
 * Runs the login screen. Awake loads the config and server list and picks the initial server.
 * Start displays that server and waits for SDK initialization before revealing the login buttons.
 * A button press opens the SDK login, and its success event leads to Connect, which saves the
 * chosen server and starts PlayerLogin. The single _listener field holds whichever SDK listener is
 * current: first the init listener, later the login listener. ServerDataNode clicks reach Refresh
 * through the static Instance to change the selected server.
 */
using UnityEngine;
using LuaInterface;

public class LoginController : MonoBehaviour
{
	public GameObject m_SelectServer;
	public GameObject m_LoginBox;
	public UIButton m_LoginServerBtn;
	public GameObject m_SelectServerBtn;
	//SDKLogin
	public GameObject objSdkServer;//中国sdk服务器
	public UILabel m_AccountName;

	public ServerDataNode m_SelectServerNode;
	public ServerDataNode m_SelectServerNode1;

	public UIGrid gridButtons;
	public UIButton btnSDKLogin;
	public UIButton btnFacebook;
	public UIButton btnGoogle;

	ServerData m_SelectServerData;
	/// <summary>
	/// Set in Awake, so Instance is only valid after this component has awoken.
	/// </summary>
	private static LoginController m_Instance;

	private   EventListener 	_listener;
	private EventListener m_Listener;

	public static LoginController Instance
	{
		get
		{
			return m_Instance;
		}
	}

	void Awake()
	{
		m_Instance=this;
		GameConfig.GetInstance().LoadConfig();
		ServerDataManager.GetInstance().Init();
		ServerDataManager.GetInstance().LoadServerConfig();
		int serverID=GameConfig.GetInstance().LastServerID1;
		// A default server is chosen when no last server was saved (stored as 0) or when the saved
		// ID matches no loaded server.
		if(LuaFramework.Util.GetInt("LastServerID1")==0|| ServerDataManager.GetInstance().GetServerDataByID(serverID)==null)
		{
			//默认选区
			serverID=-1;
			if(ConfigManager.loadServerList)
			{
				for(int i=0;i<ServerDataManager.GetInstance().ServerDataList.Count;i++)
				{
					// The first server flagged Prior 1 wins. If server list loading is off or no
					// server is flagged, entry 0 is used, so the list must hold at least one
					// server.
					if(ServerDataManager.GetInstance().ServerDataList[i].Prior==1)
					{
						serverID=ServerDataManager.GetInstance().ServerDataList[i].ID;
						break;
					}
				}
			}
			if(serverID==-1)
			{
				serverID=ServerDataManager.GetInstance().ServerDataList[0].ID;
			}
		}
		m_SelectServerData= ServerDataManager.GetInstance().GetServerDataByID(serverID);
	}

	void Start()
	{
		Refresh(m_SelectServerData);

		//等待初始化，初始化后登录
		_listener=EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.SDK_INIT, OnSDKInitHandler);


		// All three login buttons share OnSDKLogin, which tells them apart by the sender.
		UIEventListener.Get(btnGoogle.gameObject).onClick = OnSDKLogin;
		UIEventListener.Get(btnFacebook.gameObject).onClick =OnSDKLogin;
		UIEventListener.Get (btnSDKLogin.gameObject).onClick = OnSDKLogin;

		// The client type decides which buttons appear: Turkey gets Facebook and Google, China
		// gets the SDK button plus the server picker, and all others get only the SDK button.
		if(ConfigManager.type==ConfigManager.ClientType.Turkey)
		{
			btnFacebook.gameObject.SetActive(true);
			btnGoogle.gameObject.SetActive(true);
		}
		else if(ConfigManager.type==ConfigManager.ClientType.China)
		{
			objSdkServer.SetActive(true);
			btnSDKLogin.gameObject.SetActive(true);
			UIEventListener.Get(objSdkServer.transform.Find("Button").gameObject).onClick = OnSelectServerClick;

		}
		else
		{
			btnSDKLogin.gameObject.SetActive(true);
		}

		m_LoginBox.SetActive(false);
		// The button grid stays hidden until OnSDKInitHandler sees a successful init.
		gridButtons.gameObject.SetActive(false);
		gridButtons.Reposition();
		LoadingDataTip.Instance.RegisterLoadingEvent("SDK_INIT");
		SDKHelp.Init();
	}

	public void Show()
	{
		gridButtons.gameObject.SetActive(true);
	}

	void OnSDKInitHandler(EventCustom ev)
	{
		LoadingDataTip.Instance.UnRegisterLoadingEvent("SDK_INIT");
		// A nonzero code means init failed. Init is retried and the listener is kept, so the next
		// result arrives here again.
		if(ev.GetInt("code")!=0)
		{
			SDKHelp.Init();
			return ;
		}

		EventDispatcher.GetInstance().UnRegisterCustomEventListener(_listener);
		_listener=null;
		gridButtons.gameObject.SetActive(true);
	}

	void OnSDKLoginSuccessHandler(EventCustom ev)
	{
		LoadingDataTip.Instance.UnRegisterLoadingEvent("SDK_LOGIN");
		// On a failed login the buttons come back for another try. The login listener stays
		// registered until OnSDKLogin replaces it on the next press.
		if(ev.GetInt("code")!=0)
		{
			gridButtons.gameObject.SetActive(true);
			return ;
		}
		EventDispatcher.GetInstance().UnRegisterCustomEventListener(_listener);
		_listener=null;
		Connect();
	}

	public  void OnSDKLogin(GameObject btn)
	{
		// Vietnam clients keep the buttons visible and show no loading tip while the SDK popup is
		// open.
		if (ConfigManager.type != ConfigManager.ClientType.Vietnam) {
			gridButtons.gameObject.SetActive(false);
			LoadingDataTip.Instance.RegisterLoadingEvent ("SDK_LOGIN");
		} 

		// The init listener, or an earlier login listener, is dropped so only one SDK listener is
		// live at a time.
		if (_listener != null) 
		{
			EventDispatcher.GetInstance().UnRegisterCustomEventListener (_listener);
		}

		_listener=EventDispatcher.GetInstance().RegisterCustomEventListener(EventDefine.SDK_LOGIN, OnSDKLoginSuccessHandler);


		if(btn==btnGoogle.gameObject)
		{
			SDKHelp.PopupLogin("google");
		}
		else if (btn==btnFacebook.gameObject) {
			SDKHelp.PopupLogin("facebook");
		}
		else
		{
			SDKHelp.PopupLogin("");
		}
	}

	public  void Hide()
	{
		m_LoginBox.SetActive(false);
		btnSDKLogin.gameObject.SetActive(false);
		gridButtons.gameObject.SetActive(false);
	}
	/// <summary>
	/// 游戏登录
	/// </summary>
	/// <param name="btn">Button.</param>
	public void OnLogin(GameObject btn)
	{
		Connect();
	}

	void Connect()
	{
		string sid=SDKHelp.GetSid();

		// A positive ConfigManager.serverId overrides the server picked on screen.
		if (ConfigManager.serverId > 0)
		{
			m_SelectServerData = ServerDataManager.GetInstance().GetServerDataByID(ConfigManager.serverId);
		}

		// This is saved before connecting, because PlayerLogin looks up its target server from
		// GameConfig's LastServerID1 rather than from this screen.
		GameConfig.GetInstance().SaveConfig(sid,m_SelectServerData);
		PlayerLogin.Connect();
	}

	public void OnSelectServerClick(GameObject btn)
	{
		m_SelectServer.SetActive(true);
	}

	private void Reset()
	{
		// The login button stays disabled until UpdateInfo finds a selected server that is not
		// under maintenance; a null selection leaves it disabled.
		m_LoginServerBtn.isEnabled = false;
		m_SelectServer.SetActive(false);
	}

	public void Refresh(ServerData serverData)
	{
		Reset();
		m_SelectServerData = serverData;
		UpdateInfo();
	}

	private void UpdateInfo()
	{
		if (m_SelectServerData == null)
		{
			return;
		}

		m_LoginServerBtn.isEnabled=!(m_SelectServerData.State==ServerState.Maintain);
		m_SelectServerNode.Refresh(m_SelectServerData);
		m_SelectServerNode1.Refresh(m_SelectServerData);
	}
}
