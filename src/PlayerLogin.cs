/*
 * Runs the two-step network login. Connect creates one shared instance, whose constructor
 * subscribes to the login reply, the game-entry reply and network-state changes, and then opens a
 * socket to the saved server. When connected (state 102) it sends a full login, or a quick login
 * if a guid is held. The login reply supplies that guid and a game-server address to reconnect to.
 * The entry reply switches to the Loading scene and drops the instance and its listeners.
 * showError is cleared around deliberate socket closes so they do not raise the failure box.
 */
using UnityEngine;
using LuaFramework;


public class PlayerLogin
{
	private static PlayerLogin _instance=null;

	private LuaFramework.Manager.NetworkManager m_NetworkManager;
	private bool showError=false;
	private string _guid;

	public PlayerLogin()
	{
		EventDispatcher.GetInstance().RegisterNetEventListener("login.loginHandler.entry", OnNetLogin);
		EventDispatcher.GetInstance().RegisterNetEventListener("connector.entryHandler.entry", OnNetQucikLogin);
		EventDispatcher.GetInstance().RegisterCustomEventListener(CGNetConst.NETWORK_STATE_CHANGE, OnEventNetworkState);
	}

	public static void Connect()
	{
		if(_instance==null)
		{
			_instance=new PlayerLogin();
			_instance.m_NetworkManager= AppFacade.Instance.GetManager<LuaFramework.Manager.NetworkManager>("NetworkManager");
		}

		LoadingDataTip.Instance.ClearListenerNetwork();
		// Clearing the guid makes the next state 102 start a full login rather than a quick login.
		_instance._guid=string.Empty;
		_instance.m_NetworkManager.SocketClient.ClearRequestQueue();
		_instance.ConnectServer();
	}

	private void ConnectServer()
	{
		int serverID=GameConfig.GetInstance().LastServerID1;

		ServerData serverData = ServerDataManager.GetInstance().GetServerDataByID(serverID);
		// showError is false only while the old socket closes, so a disconnect raised by that
		// close is not reported as a failure.
		showError=false;
		m_NetworkManager.SocketClose();
		showError=true;
		m_NetworkManager.SendConnect(serverData.IP, serverData.Port);

	}

	void OnEventNetworkState(EventCustom ev)
	{
		int state=ev.GetInt("StateCode");
		// States 101 and 106 start an 8-second loading tip that shows the error on timeout. Any
		// other state except 104 clears that tip.
		if(state==101||state==106)
		{
			LoadingDataTip.Instance.RegisterLoadingEvent("PlayerLogin", LoadingNetEventData.Create(CGNetConst.NETWORK_WAITING, 8f, ()=>{ShowError();}));
		}
		else if(state!=104)
		{
			LoadingDataTip.Instance.UnRegisterLoadingEvent("PlayerLogin");
		}

		// State 102 is handled as connected: an empty _guid means the login server was reached,
		// while a set one means the game server reached after OnNetLogin.
		if(state==102)
		{
			if(string.IsNullOrEmpty(_guid))
			{
				LoginConnect();
			}
			else
			{
				NetManager.LoginDataQuickReq.SendRequestQucikLogin(_guid);
			}
		}
		else if(!ManagerHelper.GetNetManager().IsLoginGateServer&&showError&&state==105&&ManagerHelper.GetNetManager().SocketClient.GetNetWorkState()==Pomelo.DotNetClient.NetWorkState.DISCONNECTED)
		{
			ShowError();
		}
	}

	void ShowError()
	{
		// On the login scene the failure box appears and the login buttons return; in any other
		// scene a reconnect box is shown.
		if(ManagerHelper.GetSceneManager().CurScene==GameScene.Login)
		{
			UIMessageBox.ShowInfoBox("@playerLoginFail");
			LoginController.Instance.Show();
		}
		else
		{
			LoadingDataTip.Instance.ShowConnectBox();
		}
	}

	private void LoginConnect()
	{
		string accId = GameConfig.GetInstance().AccountName;
		string version = BundleVersionChecker.GetInstance().CurrentVersion;
		showError=true;
		NetManager.LoginDataQuickReq.LoginConnect(version, SystemInfo.deviceUniqueIdentifier, 1, accId, string.Empty);
	}

	void OnNetLogin(EventCustom ev)
	{
		int ret=ev.GetInt("ErrCode");
		// ErrCode -1 marks success. Any other code closes the socket and is reported, and code 203
		// shows the update prompt when downLatestVersion is set.
		if(ret!=-1)
		{
			m_NetworkManager.SocketClose();
			if(ret==203&&ConfigManager.downLatestVersion)
			{
				UIMessageBox.ShowMessageWithOneButton(Localization.Get("downLatestVersion"),(bool result, string input) =>
				{
					if(result)
					{
						SDKHelp.Evaluate();
					}
				}
				);
			}
			else
			{
				UIMessageBox.ShowErrorCodeBox(ret);
			}
			return ;
		}

		_guid=ev.GetString("guid");
		showError=false;
		m_NetworkManager.SocketClose();
		showError=true;
		// The guid stored here makes the next state 102 send a quick login instead of a full one.
		m_NetworkManager.ConnectGameServer(_guid, ev.GetString("host"), ev.GetInt("port"));
	}

	void OnNetQucikLogin(EventCustom ev)
	{
		int ret=ev.GetInt("ErrCode");
		if(ret!=-1)
		{
			m_NetworkManager.SocketClose();
			UIMessageBox.ShowErrorCodeBox(ret);
			return ;
		}

		int status = ev.GetInt("Status");

		PublicTimer.ResetServerTime(PlayerDataManager.GetInstance().GetServerCurrentTime());
		PowRecover.Instance.StartPowRecoverTimer();
		ArenaPowRecover.GetPowRecover().StartPowRecoverTimer();

		AppFacade.Instance.GetManager<LuaFramework.Manager.SceneManager>("SceneManager").ChangeSceneWithAnim(GameScene.Loading);
		UICamera.mainCamera.GetComponent<UICamera>().eventReceiverMask = (1 << LayerMask.NameToLayer("UI"));
		// Dropping the instance lets the next Connect build a fresh one with new subscriptions.
		_instance = null;
		showError=false;
		LoadingDataTip.Instance.AddListenerNetwork();
		LoadingDataTip.Instance.UnRegisterLoadingEvent("PlayerLogin");
		EventDispatcher.GetInstance().UnRegisterNetEventListener("login.loginHandler.entry");
		EventDispatcher.GetInstance().UnRegisterNetEventListener("connector.entryHandler.entry");
		EventDispatcher.GetInstance().UnRegisterCustomEventListener(EventListener.Create(CGNetConst.NETWORK_STATE_CHANGE, OnEventNetworkState));
	}
}
