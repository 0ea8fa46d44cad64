using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using LuaFramework.Manager;
using LuaInterface;
using Fight;
using System.Text;
using SimpleJson;
using System.IO;

namespace LuaFramework
{
	public static class LuaHelper
	{
		private static List<CommonItem> itemList = new List<CommonItem> ();
		public static Type GetType(string classname)
		{
			Assembly assb = Assembly.GetExecutingAssembly();
			Type t = assb.GetType(classname);
			if (t == null){
				t=assb.GetType(classname);  
			}
			return t;
		}
		
		public static PanelManager GetPanelManager()
		{
			return AppFacade.Instance.GetManager<PanelManager>("PanelManager");
		}
		
		public static ResourcesManager GetResManager()
		{
			return AppFacade.Instance.GetManager<ResourcesManager>("ResourcesManager");
		}
		
		public static NetworkManager GetNetManager() {
			return AppFacade.Instance.GetManager<NetworkManager>("NetworkManager");
		}

		public static MusicManager GetMusicManager() {
			return AppFacade.Instance.GetManager<MusicManager>("MusicManager");
		}

		public static DBDataManager GetDBDataManager() {
			return AppFacade.Instance.GetManager<DBDataManager>("DBDataManager");
		}

		public static GameDataManager GetGameDataManager() {
			return AppFacade.Instance.GetManager<GameDataManager>("GameDataManager");
		}

		public static LanguageManager GetLanguageManager() {
			return AppFacade.Instance.GetManager<LanguageManager>("LanguageManager");
		}

		public static Action Action(LuaFunction func) {
			Action action = () => {
				func.Call();
			};
			return action;
		}

		public static UIEventListener.VoidDelegate VoidDelegate(LuaFunction func) {
			UIEventListener.VoidDelegate handler = (go) => {
				func.Call(go);
			};

			return handler;
		}

		public static void RegisterLoading(string eventName) {
			LoadingDataBase data = LoadingDataBase.Create (eventName);
			LoadingDataTip.Instance.RegisterLoadingEvent (eventName, data);
		}

		public static void UnRegisterLoading(string eventName) {
			LoadingDataTip.Instance.UnRegisterLoadingEvent (eventName);
		}

		public static string GetBattleName() {
			return FightDataManager.Instance().CurrentBattle.InstanceName;
		}

		public static void LoadScene() {
			AppFacade.Instance.GetManager<SceneManager> ("SceneManager").LoadScene ();
		}

		public static string GetCurScene() {
			return ManagerHelper.GetSceneManager ().CurScene;
		}

		public static int GetPowerNextTime() {
			return PowRecover.Instance.GetNextRecoverTime ();
		}

		public static int GetSpPowerNextTime() {
			return ArenaPowRecover.GetPowRecover ().GetNextRecoverTime ();
		}

		public static void CloneSoldierAnimation(SkeletonAnimation animation) {
			Material oldMat = animation.skeletonDataAsset.atlasAsset.materials [0];
			AtlasAsset atlasAsset = animation.skeletonDataAsset.atlasAsset;
			SkeletonDataAsset dataAsset = animation.skeletonDataAsset;

			SkeletonDataAsset newDataAsset = UnityEngine.Object.Instantiate (dataAsset) as SkeletonDataAsset;
			AtlasAsset newAtlasAsset = UnityEngine.Object.Instantiate (atlasAsset) as AtlasAsset;
			Material mat = UnityEngine.Object.Instantiate (oldMat)as Material;

			  if (newDataAsset != null && newAtlasAsset != null && mat != null) {
				newDataAsset.atlasAsset = newAtlasAsset;
				newAtlasAsset.materials [0] = mat;
				newAtlasAsset.materials [0].SetColor ("_TintColor", Color.white);
				animation.skeletonDataAsset = newDataAsset;
				animation.Reset ();
			}
		}

		public static void OnCallLuaFunc(LuaStringBuffer data,LuaFunction func)
		{

			byte[] d = data.buffer;
			if (func != null)
			{
				LuaScriptMgr scriptMgr = AppFacade.Instance.GetManager<LuaScriptMgr>("LuaScriptMgr");
				int oldTop = func.BeginPCall();
				LuaDLL.lua_pushlstring(scriptMgr.lua.L, d, d.Length);
				if (func.PCall(oldTop, 1))
				{
					func.EndPCall(oldTop);
				}
			}
		}

		public static void OnJsonCallFunc(string data, LuaFunction func) {
			if (func != null)
			{
				func.Call (data);
			}
		}

		public static LuaDragBehaviour AddLuaDragBehaviour(GameObject obj) {
			return obj.AddComponent<LuaDragBehaviour>();
		}

		public static void SetCameraCullingMask(string[] args) {
			UICamera.mainCamera.cullingMask = LayerMask.GetMask (args);
		}

		public static void SetCameraEventReceiverMask(string[] args) {
			UICamera.mainCamera.GetComponent<UICamera> ().eventReceiverMask = LayerMask.GetMask (args);
		}

		public static void AddCameraEventReceiver(string str) {
			UICamera.mainCamera.GetComponent<UICamera> ().eventReceiverMask |= 1 << LayerMask.NameToLayer(str);
		}

		public static void DelCameraEventReceiver(string str) {
			UICamera.mainCamera.GetComponent<UICamera> ().eventReceiverMask &= ~(1 << LayerMask.NameToLayer(str));
		}

		public static void SetFightPlayerSoldier(int[] ids) {
			LocalPlayerData playerData = Fight.FightData.GetInstance ().LocalPlayer;
			for (int i = 0; i < ids.Length; i++) {
				if (ids [i] != 0) {
					if (i < 5) {
						playerData.TeamAList [i] = ids [i] == -1 ? null : PlayerSoldier.Create (-1, ids [i]);
						
					}else {
						playerData.TeamBList [i - 5] = ids [i] == -1 ? null : PlayerSoldier.Create (-1, ids [i]);
					}
				}
			}
		}
		
		public static void AddFightSoldierToTeam(int id) {
			LocalPlayerData playerData = Fight.FightData.GetInstance ().LocalPlayer;
			for (int i = 0; i < playerData.TeamAList.Count; i++) {
				if (playerData.TeamAList[i] == null) {
					playerData.TeamAList [i] = PlayerSoldier.Create (-1, id);
					break;
				}
			}
		}

		public static void FightSoldierChangeTeam(int index) {
			Fight.ProduceSoldierFrame item = Fight.BattleUIController.Instance.m_BarrackList [index];
			item.ChangePlayerSoldier (false);
		}

		public static void SetTimeScale(float v) {
			UnityEngine.Time.timeScale = v;
		}
		
		public static float GetTimeScale() {
			return UnityEngine.Time.timeScale;
		}

		public static void ProduceSoldier(int index) {
			Fight.BattleSoldier soldier = Fight.LocalPlayer.Instance.GetBattleSoldier(index);
			Fight.LocalPlayer.Instance.CreateSoldier(soldier, TrackLine.NONE);
		}

		public static Fight.BattleSoldier GetBattleSoldier(int index) {
			Fight.ProduceSoldierFrame item = Fight.BattleUIController.Instance.m_BarrackList [index];
			return Fight.LocalPlayer.Instance.GetBattleSoldier (item.GetSoldierIndex ());
		}

		public static bool isNotError(string str) {
			return SQLiteDataManager.GetInstance ().GetCheckNameResult (str);
		}

		public static bool isNotCostEnough (int type, int costNum) {
		    PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
			int diamond = info.Diamond;
			int gold = info.Gold;
			bool ret = false;
			if (type == 2) {
				ret = costNum <= diamond;
			}else if (type == 3) {
				ret = costNum <= gold;
			}

			if (!ret) {
				ManagerHelper.GetControlManager().CreateCtrl("Shared", "CostNotEnoughMessageBox", type);
			}
			return ret;
		}

		public static int getStringLength(string str){
			if(str.Equals(string.Empty))
			{
				return 0;
			}
			
			int strlen = 0;

			ASCIIEncoding strData = new ASCIIEncoding();
			byte[] strBytes = strData.GetBytes(str);
			for (int i = 0; i <= strBytes.Length - 1; i++)
			{
				if(strBytes[i] == 63)
				{
					strlen ++;
				}
				strlen ++;
			}
			return strlen;
		}

		public static void AddButtonLisenter(GameObject obj, LuaFunction func) {
			ButtonLisenter bl  = obj.GetComponent<ButtonLisenter>();
			if (bl == null) {
				bl = obj.AddComponent<ButtonLisenter> ();
			}
			bl.onClick = (go) => {
				GameObject.DestroyImmediate(bl);
				func.Call();
			};
		}

		public static int GetAwaitSoldierId(int keyId) {
			List<PlayerSoldier> sList = PlayerDataManager.GetInstance().GetPlayerSoldiers();
			int id = -1;
			
			for (int i = 0; i < sList.Count; i++) {
				if (sList[i].keyId == keyId) {
					if (sList[i].GetOwnTeamKeyIdList().Count > 0)
					{
						return -1;
					}
					id = sList[i].id;
				}
			}
			return id;
		}

		public static void CreateBattleSoldier(PlayerSoldier soldier) {
			BattleSoldier bs = BattleSoldier.Create(soldier);
			LocalPlayer.Instance.CreateSoldier(bs, TrackLine.NONE);
		}

		public static void CreateOtherBattleSoldier(PlayerSoldier soldier) {
			BattleSoldier bs = BattleSoldier.Create(soldier);
			OpponentPlayer.Instance.CreateSoldier(bs, TrackLine.NONE);
		}

		public static void ClearBattleTowerCD() {
			Fight.LocalPlayer.Instance.ClearTowerSkillCD ();
		}

		public static void ReadyBattleFoodUpgrade() {
			Fight.LocalPlayer.Instance.ReadyUpgradeFood ();
		}

		public static void SetPlayerFood(float v) {
			Fight.LocalPlayer.Instance.Food = Math.Max (Fight.LocalPlayer.Instance.Food, v);
		}

		public static string TimeToString(long time) {
			TimeSpan span = new TimeSpan (time * TimeSpan.TicksPerSecond);
			if (span.Days > 0) {
				return Localization.Format("time_format1", span.Days.ToString ()) + 
					span.Hours.ToString ("00") + ":" +
						span.Minutes.ToString ("00") + ":" +
						span.Seconds.ToString ("00");
			}else {
				return span.Hours.ToString ("00") + ":" +
					span.Minutes.ToString ("00") + ":" +
						span.Seconds.ToString ("00");
			}
		}

		public static string DateToString(long time) {
			DateTime originDate = System.TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
			TimeSpan span = new TimeSpan (time * TimeSpan.TicksPerSecond);
			return  originDate.Add (span).ToString ("HH:mm:ss");
		}

		public static string GetCountDown(int time) {
			TimeSpan span = TimeSpan.FromSeconds (time);
			string ret = Localization.Format("time_format3", Convert.ToString(span.Days),
					Convert.ToString(span.Hours), Convert.ToString(span.Minutes));
			return ret;
		}

		public static string ShieldWords(string v) {
			return SQLiteDataManager.GetInstance ().ShieldWords (v);
		}

		public static void AddCommonItem(CommonItem item) {
			PublicTools.AddCommonItem(item);
		}

		public static void ChangeSoldierAttribute(int soldierId, float[] attribute) {
			foreach (var soldier in Fight.LocalPlayer.Instance.m_SoldierList) {
				if (soldier != null && soldier.BaseData.Id == soldierId) {
					for (int j = 0; j < attribute.Length; j++) {
						switch (j) {
						case 0:
							soldier.HP = attribute[j];
							break;
						case 1:
							soldier.Atk = attribute[j];
							break;
						case 2:
							soldier.MoveSpeed = attribute[j];
							break;
						case 3:
							soldier.Dodge = attribute[j];
							break;
						}
					}
					break;
				}
			}
		}

		public static void BattleSettleMent(bool leftWin) {
			FightMain.Instance.OnEnd (leftWin);
		}

		public static LuaBehaviour GetParentLuaBehaviour(GameObject obj) {
			return obj.GetComponentInParent<LuaBehaviour>();
		}

		public static void UISpriteAdapt(UISprite targetSprite, float constraintWidth, float constraintHeight) {
			PublicTools.UISpriteAdapt (targetSprite, constraintWidth, constraintHeight);
		}

		public static BossShowData GetBossData() {
			return PlayerDataManager.GetInstance ().bossShowData.Value;
		}

		public static RankBase GetEndLessData() {
			return PlayerDataManager.GetInstance ().EndLessOwnRank.Value;
		}

		public static bool IsSystemOpenWithForlua(int id) {
			return PublicTools.IsSystemOpenWithBox (id);
		}

		public static void ChangeShader(Material material, string shade) {
			material.shader = Shader.Find(shade);
		}

		public static NormalCopiesData GetNormalCopiesData(int copiesId) {
			return PlayerDataManager.GetInstance ().GetNormalCopiesData (copiesId);
		}

		public static VeNoticeData GetNoticeData() {
			return PlayerDataManager.GetInstance ().veNoticeData.Value;
		}

		public static bool CheckNew(string type) {
			switch (type) {
			case "Activity":
				return PlayerDataManager.GetInstance ().VersionData.Value.activityVersion > 0;
			case "Task":
				return PlayerDataManager.GetInstance ().VersionData.Value.taskVersion > 0;
			case "Friend":
				return PlayerDataManager.GetInstance ().GetFriendApplyDate () != null ? PlayerDataManager.GetInstance ().GetFriendApplyDate ().Count > 0 : false;
			case "Mail":
				return PlayerDataManager.GetInstance ().VersionData.Value.mailVersion > 0;
			}
			return false;
		}
		
		public static List<CopiesItem> GetCopiesItemData(int stageId) {
			List<CopiesItem> items = LuaHelper.GetDBDataManager().GetCopiesItem(stageId);
			items.Sort ((CopiesItem x, CopiesItem y) => {
				return x.Id - y.Id;
			});
			List<CopiesItem> ret = new List<CopiesItem> ();
			for (int i = 0; i < items.Count; i++) {
				if (i < 3) {
					ret.Add (items [i]);
				}else {
					break;
				}
			}
			return ret;
		}

		public static void FightDataManagerSetBattle(string name) {
			FightDataManager.Instance ().SetBattle (name);
		}

		public static void DealWithCardShop(NetCardBuy data, int _goodsId) {
			ManagerHelper.GetGameDataManager().SetCardItemData(new CardItemBuy(data));
            List<CommonItem> items = data.Goods;
			for (int i = 0; i < items.Count; i++ )
			{
			    PublicTools.AddCommonItem(items[i]);
			}
		    Util.CallMethod("UIHelper", "ShowRewardBox", items);
		    
            PlayerDataManager.GetInstance().CardShopData.SetValue(data.Goods);
			PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
			if (info != null) {
                GameListener.SaveDiamond();
                info.Diamond = data.Diamond;
				info.Gold = data.Gold;
                GameListener.SendEconomy("tehuishangcheng_buy");
            }
			LuaHelper.GetGameDataManager ().ChangeCardShopList (data);
			itemList.Clear ();
		}

		public static void DealWithCardReviewShop(NetCardBuy data, int _goodsId) {
			data.Goods = new List<CommonItem> (itemList);
			ManagerHelper.GetGameDataManager().SetCardReviewItemData(new CardItemBuy(data));
			List<CommonItem> items = data.Goods;
			for (int i = 0; i < items.Count; i++ )
			{
			    PublicTools.AddCommonItem(items[i]);
			}
		    Util.CallMethod("UIHelper", "ShowRewardBox", items);
		    
            PlayerDataManager.GetInstance().CardReviewShopData.SetValue(data.Goods);
			PlayerInfo info = ManagerHelper.GetGameDataManager().GetPlayerInfo();
			if (info != null) {
				info.Diamond = data.Diamond;
				info.Gold = data.Gold;
			}

			itemList.Clear ();
		}

		public static void CardShopCommonItem(CommonItem com) {
			itemList.Add (com);
		}

		public static void BattlePause() {
			Fight.BattleUIController.Instance.m_Pause.ClickSelf();
		}

		public static bool IsUnityEditot() {
			#if UNITY_EDITOR
			return true;
			#endif
			return false;
		}

		public static bool GetLeftRightSoldier(int type) {
			List<Role> roles = Fight.RoleManager.Instance.GetTargetListByCamp(TrackLine.NONE, (Camp)type);
			if (roles.Count == 1 && roles [0].Id == -1) {
				return false;
			}
			return true;
		}

		public static void ClearCameraChildObj() {
			Transform rootObj = PublicGameObject.UICameraObj;
			
			PublicTools.ClearAllChild(rootObj.gameObject);
		}

		public static void SetTextureState(bool isOff) {
            PublicGameObject.instance.ChangeTextureState(isOff);
		}

		public static EventListener RegisterFixedEventListener(string eventName, LuaFunction callBack) {
			return EventDispatcher.GetInstance().RegisterFixedEventListener(eventName, (ev) => {
				callBack.Call(ev.GetEventName(), ev);
			});
		}

		public static void RemoveEventListener(EventListener listener) {
			EventDispatcher.GetInstance().RemoveEventListener(listener);
		}
		
		public static void RemoveShopOrder(string order) {
			string content = GetShopOrders();
			if (string.IsNullOrEmpty(content)) {
				return;
			}

			List<string> orders = new List<string> (content.Split (';'));
			for (int i = 0; i < orders.Count; i++) {
				if (orders[i].IndexOf(order) > -1) {
					orders.RemoveAt(i);
					SaveShopOrders(string.Join(";", orders.ToArray()));
					break;
				}
			}
			
		}
		
		public static void SaveShopOrders(string order, string chance) {
			string content = GetShopOrders();
			if (!string.IsNullOrEmpty(content)) {
				string[] temp = content.Split(';');
				for (int i=0; i<temp.Length; i++) {
					if (temp[i].IndexOf(order)>-1) {
						return;
					}
				}
			}
			
			content += (string.IsNullOrEmpty(content) ? string.Empty : ";") + order + "," + chance;
			SaveShopOrders (content);
		}
		
		public static void SaveShopOrders(string value) {
			PlayerInfo userInfo = ManagerHelper.GetGameDataManager ().GetPlayerInfo ();
			File.WriteAllText(ResourcesManager.persistentDataPath + userInfo.ServerId + "_" + userInfo.Id + ".txt", value, new UTF8Encoding(false) );
		}
		
		public static string GetShopOrders() {
			PlayerInfo userInfo = ManagerHelper.GetGameDataManager ().GetPlayerInfo ();
			string localPath = ResourcesManager.persistentDataPath + userInfo.ServerId + "_" + userInfo.Id + ".txt";
			if (!File.Exists(localPath)) {
				return string.Empty;
			}
			return File.ReadAllText(localPath);
		}
		
		public static string GetOneShopOrder() {
			string content = GetShopOrders ();
			if (string.IsNullOrEmpty (content)) {
				return string.Empty;
			}
			string[] orders = content.Split (';');
			return orders [0];
		}
	}
}
