/*
 * Exposes the static methods of LuaFramework.LuaHelper to Lua scripts as a library registered
 * under the name LuaFramework.LuaHelper. Register pairs each Lua-visible name with a static
 * callback and hands the whole array to LuaScriptMgr.RegisterLib. Most callbacks follow one
 * pattern: read arguments from the Lua stack by position starting at index 1, convert them to the
 * C# parameter types, call the LuaHelper method of the same name, push any result, and return how
 * many values were pushed. Apart from the cached classType the class holds no state, so once
 * Register has run the callbacks can be called in any order.
 */
using System;
using LuaInterface;

public class LuaFramework_LuaHelperWrap
{
	/// <summary>
	/// An empty public constructor; Register and every callback are static, so no instance is
	/// needed to expose the library.
	/// </summary>
	public LuaFramework_LuaHelperWrap()
	{
	}

	/// <summary>
	/// Set once when the class is initialised and only read by GetClassType, so Lua can obtain the
	/// System.Type of LuaHelper without a string lookup through GetType.
	/// </summary>
	private static Type classType = typeof(LuaFramework.LuaHelper);

	/// <summary>
	/// Must run against a live Lua state before any script calls into LuaFramework.LuaHelper. The
	/// strings in regs are the names scripts use and are separate from the C# method names:
	/// renaming a callback below leaves the Lua API unchanged, while editing a string here changes
	/// what scripts must call.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Exposing another LuaHelper method needs both a callback below and an entry here; a
		// callback without an entry cannot be reached from Lua. The last two entries are not
		// LuaHelper methods: New maps to a callback that raises an error, and GetClassType returns
		// classType.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("GetType", GetType),
			new LuaMethod("GetPanelManager", GetPanelManager),
			new LuaMethod("GetResManager", GetResManager),
			new LuaMethod("GetNetManager", GetNetManager),
			new LuaMethod("GetMusicManager", GetMusicManager),
			new LuaMethod("GetDBDataManager", GetDBDataManager),
			new LuaMethod("GetGameDataManager", GetGameDataManager),
			new LuaMethod("GetLanguageManager", GetLanguageManager),
			new LuaMethod("Action", Action),
			new LuaMethod("VoidDelegate", VoidDelegate),
			new LuaMethod("RegisterLoading", RegisterLoading),
			new LuaMethod("UnRegisterLoading", UnRegisterLoading),
			new LuaMethod("GetBattleName", GetBattleName),
			new LuaMethod("LoadScene", LoadScene),
			new LuaMethod("GetCurScene", GetCurScene),
			new LuaMethod("GetPowerNextTime", GetPowerNextTime),
			new LuaMethod("GetSpPowerNextTime", GetSpPowerNextTime),
			new LuaMethod("CloneSoldierAnimation", CloneSoldierAnimation),
			new LuaMethod("OnCallLuaFunc", OnCallLuaFunc),
			new LuaMethod("OnJsonCallFunc", OnJsonCallFunc),
			new LuaMethod("AddLuaDragBehaviour", AddLuaDragBehaviour),
			new LuaMethod("SetCameraCullingMask", SetCameraCullingMask),
			new LuaMethod("SetCameraEventReceiverMask", SetCameraEventReceiverMask),
			new LuaMethod("AddCameraEventReceiver", AddCameraEventReceiver),
			new LuaMethod("DelCameraEventReceiver", DelCameraEventReceiver),
			new LuaMethod("SetFightPlayerSoldier", SetFightPlayerSoldier),
			new LuaMethod("AddFightSoldierToTeam", AddFightSoldierToTeam),
			new LuaMethod("FightSoldierChangeTeam", FightSoldierChangeTeam),
			new LuaMethod("SetTimeScale", SetTimeScale),
			new LuaMethod("GetTimeScale", GetTimeScale),
			new LuaMethod("ProduceSoldier", ProduceSoldier),
			new LuaMethod("GetBattleSoldier", GetBattleSoldier),
			new LuaMethod("isNotError", isNotError),
			new LuaMethod("getStringLength", getStringLength),
			new LuaMethod("AddButtonLisenter", AddButtonLisenter),
			new LuaMethod("GetAwaitSoldierId", GetAwaitSoldierId),
			new LuaMethod("CreateBattleSoldier", CreateBattleSoldier),
			new LuaMethod("CreateOtherBattleSoldier", CreateOtherBattleSoldier),
			new LuaMethod("ClearBattleTowerCD", ClearBattleTowerCD),
			new LuaMethod("ReadyBattleFoodUpgrade", ReadyBattleFoodUpgrade),
			new LuaMethod("SetPlayerFood", SetPlayerFood),
			new LuaMethod("TimeToString", TimeToString),
			new LuaMethod("DateToString", DateToString),
			new LuaMethod("GetCountDown", GetCountDown),
			new LuaMethod("ShieldWords", ShieldWords),
			new LuaMethod("AddCommonItem", AddCommonItem),
			new LuaMethod("ChangeSoldierAttribute", ChangeSoldierAttribute),
			new LuaMethod("BattleSettleMent", BattleSettleMent),
			new LuaMethod("GetParentLuaBehaviour", GetParentLuaBehaviour),
			new LuaMethod("UISpriteAdapt", UISpriteAdapt),
			new LuaMethod("GetBossData", GetBossData),
			new LuaMethod("GetEndLessData", GetEndLessData),
			new LuaMethod("isNotCostEnough", isNotCostEnough),
			new LuaMethod("IsSystemOpenWithForlua", IsSystemOpenWithForlua),
			new LuaMethod("ChangeShader", ChangeShader),
			new LuaMethod("GetNormalCopiesData", GetNormalCopiesData),
			new LuaMethod("GetNoticeData", GetNoticeData),
			new LuaMethod("CheckNew", CheckNew),
			new LuaMethod("GetCopiesItemData", GetCopiesItemData),
			new LuaMethod("FightDataManagerSetBattle", FightDataManagerSetBattle),
			new LuaMethod("DealWithCardShop", DealWithCardShop),
			new LuaMethod("DealWithCardReviewShop", DealWithCardReviewShop),
			new LuaMethod("CardShopCommonItem", CardShopCommonItem),
			new LuaMethod("BattlePause", BattlePause),
			new LuaMethod("IsUnityEditot", IsUnityEditot),
			new LuaMethod("GetLeftRightSoldier", GetLeftRightSoldier),
			new LuaMethod("ClearCameraChildObj", ClearCameraChildObj),
			new LuaMethod("SetTextureState", SetTextureState),
			new LuaMethod("RegisterFixedEventListener", RegisterFixedEventListener),
			new LuaMethod("RemoveEventListener", RemoveEventListener),
			new LuaMethod("RemoveShopOrder", RemoveShopOrder),
			new LuaMethod("SaveShopOrders", SaveShopOrders),
			new LuaMethod("GetShopOrders", GetShopOrders),
			new LuaMethod("GetOneShopOrder", GetOneShopOrder),
			new LuaMethod("New", _CreateLuaFramework_LuaHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Registers regs under the name LuaFramework.LuaHelper; scripts must refer to the library
		// by exactly this string.
		LuaScriptMgr.RegisterLib(L, "LuaFramework.LuaHelper", regs);
	}

	/// <summary>
	/// Bound to New. It raises a Lua error, so scripts cannot construct LuaHelper and must use its
	/// members statically. The MonoPInvokeCallback attribute on this and every other callback lets
	/// ahead-of-time builds under Mono or IL2CPP hand the static method to native Lua as a function
	/// pointer.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaFramework_LuaHelper(IntPtr L)
	{
		LuaDLL.luaL_error(L, "LuaFramework.LuaHelper class does not have a constructor function");
		// luaL_error raises the error itself; this return only satisfies the C# signature, which
		// requires an int.
		return 0;
	}

	/// <summary>
	/// Takes no arguments and, unlike the others, does not check the count. It pushes the cached
	/// Type and returns 1, so Lua receives exactly one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Reads one string and pushes whatever System.Type LuaHelper.GetType resolves for it as the
	/// single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetType(IntPtr L)
	{
		// The count given to CheckArgsCount in each callback equals the number of parameters of
		// the wrapped LuaHelper method, here one.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string typeName = LuaScriptMgr.GetLuaString(L, 1);
		System.Type o = LuaFramework.LuaHelper.GetType(typeName);
		LuaScriptMgr.Push(L, o);
		// The returned int tells Lua how many results are on the stack: 1 where a value was
		// pushed, 0 for callbacks that only perform an action.
		return 1;
	}

	/// <summary>
	/// The seven Get...Manager callbacks take no arguments and differ only in which manager type
	/// they fetch and push. Each returns one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPanelManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.PanelManager o = LuaFramework.LuaHelper.GetPanelManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetResManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.ResourcesManager o = LuaFramework.LuaHelper.GetResManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNetManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.NetworkManager o = LuaFramework.LuaHelper.GetNetManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetMusicManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.MusicManager o = LuaFramework.LuaHelper.GetMusicManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetDBDataManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.DBDataManager o = LuaFramework.LuaHelper.GetDBDataManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetGameDataManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.GameDataManager o = LuaFramework.LuaHelper.GetGameDataManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLanguageManager(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.Manager.LanguageManager o = LuaFramework.LuaHelper.GetLanguageManager();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes a Lua function at argument 1, passes it to LuaHelper.Action, and pushes the resulting
	/// System.Action back to Lua as one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Action(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
		System.Action o = LuaFramework.LuaHelper.Action(func);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Same shape as Action, but the delegate returned and pushed is a
	/// UIEventListener.VoidDelegate.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int VoidDelegate(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 1);
		UIEventListener.VoidDelegate o = LuaFramework.LuaHelper.VoidDelegate(func);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// RegisterLoading and UnRegisterLoading each take a single name string and push nothing,
	/// returning 0.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterLoading(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.RegisterLoading(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UnRegisterLoading(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.UnRegisterLoading(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBattleName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = LuaFramework.LuaHelper.GetBattleName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes no arguments; no scene name is passed from Lua, and nothing is returned to it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int LoadScene(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaHelper.LoadScene();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCurScene(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = LuaFramework.LuaHelper.GetCurScene();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Both power timers take no arguments and push the C# int they receive as a Lua number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPowerNextTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = LuaFramework.LuaHelper.GetPowerNextTime();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetSpPowerNextTime(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		int o = LuaFramework.LuaHelper.GetSpPowerNextTime();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Argument 1 is read with GetUnityObject using SkeletonAnimation as the expected type, then
	/// cast to it. In this file, Unity objects such as GameObject, UISprite and Material are read
	/// this way, while plain C# objects such as PlayerSoldier, CommonItem, NetCardBuy and
	/// EventListener go through GetNetObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CloneSoldierAnimation(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SkeletonAnimation anim = (SkeletonAnimation)LuaScriptMgr.GetUnityObject(L, 1, typeof(SkeletonAnimation));
		LuaFramework.LuaHelper.CloneSoldierAnimation(anim);
		return 0;
	}

	/// <summary>
	/// Takes the data first and the callback second. The data is read as a LuaStringBuffer rather
	/// than a string, unlike OnJsonCallFunc, which reads a plain string in the same position.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnCallLuaFunc(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		LuaStringBuffer data = LuaScriptMgr.GetStringBuffer(L, 1);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
		LuaFramework.LuaHelper.OnCallLuaFunc(data, func);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnJsonCallFunc(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string json = LuaScriptMgr.GetLuaString(L, 1);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
		LuaFramework.LuaHelper.OnJsonCallFunc(json, func);
		return 0;
	}

	/// <summary>
	/// Pushes the LuaDragBehaviour that LuaHelper returns for the given GameObject, giving the
	/// script a handle to that component.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddLuaDragBehaviour(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		LuaDragBehaviour o = LuaFramework.LuaHelper.AddLuaDragBehaviour(gameObject);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Argument 1 must be a Lua array of strings, which GetArrayString reads into a string[].
	/// SetCameraEventReceiverMask below reads the same shape.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraCullingMask(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string[] names = LuaScriptMgr.GetArrayString(L, 1);
		LuaFramework.LuaHelper.SetCameraCullingMask(names);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetCameraEventReceiverMask(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string[] names = LuaScriptMgr.GetArrayString(L, 1);
		LuaFramework.LuaHelper.SetCameraEventReceiverMask(names);
		return 0;
	}

	/// <summary>
	/// AddCameraEventReceiver and DelCameraEventReceiver each take one name string and return
	/// nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddCameraEventReceiver(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.AddCameraEventReceiver(name);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DelCameraEventReceiver(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.DelCameraEventReceiver(name);
		return 0;
	}

	/// <summary>
	/// Reads argument 1 as an array of numbers through GetArrayNumber&lt;int&gt;.
	/// ChangeSoldierAttribute uses the same generic getter with float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetFightPlayerSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int[] ids = LuaScriptMgr.GetArrayNumber<int>(L, 1);
		LuaFramework.LuaHelper.SetFightPlayerSoldier(ids);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddFightSoldierToTeam(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Lua numbers are doubles, so the cast to int drops the fraction; for example, 2.9 becomes
		// soldier 2. The same truncation applies to every (int) and (long) cast in this file.
		int id = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaHelper.AddFightSoldierToTeam(id);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FightSoldierChangeTeam(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int index = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaHelper.FightSoldierChangeTeam(index);
		return 0;
	}

	/// <summary>
	/// The Lua double is narrowed to float, which keeps only about seven significant digits. For
	/// example, 0.1 arrives as 0.100000001490116. Because GetTimeScale pushes that float back, a
	/// round trip can return a slightly different number from the one Lua passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTimeScale(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		float timeScale = (float)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaHelper.SetTimeScale(timeScale);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetTimeScale(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		float o = LuaFramework.LuaHelper.GetTimeScale();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The index is cast to int in the same way as in AddFightSoldierToTeam, and nothing is
	/// returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ProduceSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int index = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaHelper.ProduceSoldier(index);
		return 0;
	}

	/// <summary>
	/// Pushes the returned BattleSoldier with PushObject rather than Push. In this file PushObject
	/// is used for data objects, lists and EventListener, while Push is used for strings, numbers,
	/// booleans, types, delegates, managers and components.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBattleSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int index = (int)LuaScriptMgr.GetNumber(L, 1);
		Fight.BattleSoldier o = LuaFramework.LuaHelper.GetBattleSoldier(index);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// isNotError and getStringLength each take one string and push one value, a bool and an int
	/// respectively.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isNotError(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string code = LuaScriptMgr.GetLuaString(L, 1);
		bool o = LuaFramework.LuaHelper.isNotError(code);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getStringLength(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string str = LuaScriptMgr.GetLuaString(L, 1);
		int o = LuaFramework.LuaHelper.getStringLength(str);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes a GameObject and then a Lua function. The order matters because each position is read
	/// with a getter specific to its type.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddButtonLisenter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.GameObject item = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
		LuaFramework.LuaHelper.AddButtonLisenter(item, func);
		return 0;
	}

	/// <summary>
	/// The key id is cast to int before the call, and the int result is pushed back as a Lua
	/// number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetAwaitSoldierId(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int keyId = (int)LuaScriptMgr.GetNumber(L, 1);
		int o = LuaFramework.LuaHelper.GetAwaitSoldierId(keyId);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Argument 1 must be a PlayerSoldier object held by Lua. GetNetObject fetches it with that
	/// expected type and the result is cast. CreateOtherBattleSoldier below takes the same argument
	/// and also returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateBattleSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier playerSoldier = (PlayerSoldier)LuaScriptMgr.GetNetObject(L, 1, typeof(PlayerSoldier));
		LuaFramework.LuaHelper.CreateBattleSoldier(playerSoldier);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CreateOtherBattleSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		PlayerSoldier playerSoldier = (PlayerSoldier)LuaScriptMgr.GetNetObject(L, 1, typeof(PlayerSoldier));
		LuaFramework.LuaHelper.CreateOtherBattleSoldier(playerSoldier);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearBattleTowerCD(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaHelper.ClearBattleTowerCD();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ReadyBattleFoodUpgrade(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaHelper.ReadyBattleFoodUpgrade();
		return 0;
	}

	/// <summary>
	/// The food amount is narrowed from double to float, as in SetTimeScale, before being passed
	/// on.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetPlayerFood(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		float food = (float)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaHelper.SetPlayerFood(food);
		return 0;
	}

	/// <summary>
	/// The Lua number is cast to long, dropping any fraction. A double holds whole numbers exactly
	/// only up to 2^53 (9007199254740992), so a larger time may already be rounded before the cast.
	/// DateToString below reads its argument the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TimeToString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		long time = (long)LuaScriptMgr.GetNumber(L, 1);
		string o = LuaFramework.LuaHelper.TimeToString(time);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DateToString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		long time = (long)LuaScriptMgr.GetNumber(L, 1);
		string o = LuaFramework.LuaHelper.DateToString(time);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Unlike TimeToString and DateToString, the time here is cast to int rather than long, so it
	/// must lie within the int range to pass through unchanged.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCountDown(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int time = (int)LuaScriptMgr.GetNumber(L, 1);
		string o = LuaFramework.LuaHelper.GetCountDown(time);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes one source string and pushes the string LuaHelper returns for it.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ShieldWords(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string srcString = LuaScriptMgr.GetLuaString(L, 1);
		string o = LuaFramework.LuaHelper.ShieldWords(srcString);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int AddCommonItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CommonItem commonItem = (CommonItem)LuaScriptMgr.GetNetObject(L, 1, typeof(CommonItem));
		LuaFramework.LuaHelper.AddCommonItem(commonItem);
		return 0;
	}

	/// <summary>
	/// Takes two arguments in order: a soldier id cast to int, then a Lua array of numbers read as
	/// float[].
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeSoldierAttribute(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int soldierId = (int)LuaScriptMgr.GetNumber(L, 1);
		float[] attributes = LuaScriptMgr.GetArrayNumber<float>(L, 2);
		LuaFramework.LuaHelper.ChangeSoldierAttribute(soldierId, attributes);
		return 0;
	}

	/// <summary>
	/// The single argument is read with GetBoolean and passed as the success flag. Nothing is
	/// returned.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BattleSettleMent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		bool bSucceed = LuaScriptMgr.GetBoolean(L, 1);
		LuaFramework.LuaHelper.BattleSettleMent(bSucceed);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetParentLuaBehaviour(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.GameObject));
		LuaFramework.LuaBehaviour o = LuaFramework.LuaHelper.GetParentLuaBehaviour(gameObject);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes three arguments in order: the UISprite, then x and y, each narrowed from double to
	/// float.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int UISpriteAdapt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		UISprite sprite = (UISprite)LuaScriptMgr.GetUnityObject(L, 1, typeof(UISprite));
		float x = (float)LuaScriptMgr.GetNumber(L, 2);
		float y = (float)LuaScriptMgr.GetNumber(L, 3);
		LuaFramework.LuaHelper.UISpriteAdapt(sprite, x, y);
		return 0;
	}

	/// <summary>
	/// GetBossData and GetEndLessData take no arguments, and each pushes one data object with
	/// PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBossData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		BossShowData o = LuaFramework.LuaHelper.GetBossData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetEndLessData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		RankBase o = LuaFramework.LuaHelper.GetEndLessData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	/// <summary>
	/// Takes two numbers in order, type then costNum, both cast to int, and pushes the bool result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int isNotCostEnough(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int type = (int)LuaScriptMgr.GetNumber(L, 1);
		int costNum = (int)LuaScriptMgr.GetNumber(L, 2);
		bool o = LuaFramework.LuaHelper.isNotCostEnough(type, costNum);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsSystemOpenWithForlua(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int id = (int)LuaScriptMgr.GetNumber(L, 1);
		bool o = LuaFramework.LuaHelper.IsSystemOpenWithForlua(id);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// Takes the Material first and the shader name string second, and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ChangeShader(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Material m = (UnityEngine.Material)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Material));
		string shaderName = LuaScriptMgr.GetLuaString(L, 2);
		LuaFramework.LuaHelper.ChangeShader(m, shaderName);
		return 0;
	}

	/// <summary>
	/// The copies id is cast to int, and the NormalCopiesData returned is pushed with PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNormalCopiesData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int copiesId = (int)LuaScriptMgr.GetNumber(L, 1);
		NormalCopiesData o = LuaFramework.LuaHelper.GetNormalCopiesData(copiesId);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetNoticeData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		VeNoticeData o = LuaFramework.LuaHelper.GetNoticeData();
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CheckNew(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string name = LuaScriptMgr.GetLuaString(L, 1);
		bool o = LuaFramework.LuaHelper.CheckNew(name);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The List&lt;CopiesItem&gt; is pushed with PushObject as a single value, so the callback
	/// returns 1 however many items the list holds.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetCopiesItemData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int subCopyId = (int)LuaScriptMgr.GetNumber(L, 1);
		System.Collections.Generic.List<CopiesItem> o = LuaFramework.LuaHelper.GetCopiesItemData(subCopyId);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int FightDataManagerSetBattle(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string s = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.FightDataManagerSetBattle(s);
		return 0;
	}

	/// <summary>
	/// Takes a NetCardBuy object first and a goods id second. DealWithCardReviewShop below has the
	/// same signature and differs only in which LuaHelper method it calls.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DealWithCardShop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		NetCardBuy processData = (NetCardBuy)LuaScriptMgr.GetNetObject(L, 1, typeof(NetCardBuy));
		int goodsId = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaHelper.DealWithCardShop(processData, goodsId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int DealWithCardReviewShop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		NetCardBuy processData = (NetCardBuy)LuaScriptMgr.GetNetObject(L, 1, typeof(NetCardBuy));
		int goodsId = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaHelper.DealWithCardReviewShop(processData, goodsId);
		return 0;
	}

	/// <summary>
	/// Reads one CommonItem through GetNetObject, as AddCommonItem does, and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int CardShopCommonItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CommonItem commonItem = (CommonItem)LuaScriptMgr.GetNetObject(L, 1, typeof(CommonItem));
		LuaFramework.LuaHelper.CardShopCommonItem(commonItem);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BattlePause(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaHelper.BattlePause();
		return 0;
	}

	/// <summary>
	/// Takes no arguments and pushes one bool.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int IsUnityEditot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		bool o = LuaFramework.LuaHelper.IsUnityEditot();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	/// <summary>
	/// The type number is cast to int, and the bool result is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetLeftRightSoldier(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int type = (int)LuaScriptMgr.GetNumber(L, 1);
		bool o = LuaFramework.LuaHelper.GetLeftRightSoldier(type);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ClearCameraChildObj(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaHelper.ClearCameraChildObj();
		return 0;
	}

	/// <summary>
	/// Reads one boolean state and returns nothing.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetTextureState(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		bool state = LuaScriptMgr.GetBoolean(L, 1);
		LuaFramework.LuaHelper.SetTextureState(state);
		return 0;
	}

	/// <summary>
	/// Pushes the EventListener that LuaHelper returns. Scripts can keep it and later pass the same
	/// object to RemoveEventListener, which reads it back with GetNetObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RegisterFixedEventListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		string action = LuaScriptMgr.GetLuaString(L, 1);
		LuaFunction func = LuaScriptMgr.GetLuaFunction(L, 2);
		EventListener o = LuaFramework.LuaHelper.RegisterFixedEventListener(action, func);
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveEventListener(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		EventListener eventListener = (EventListener)LuaScriptMgr.GetNetObject(L, 1, typeof(EventListener));
		LuaFramework.LuaHelper.RemoveEventListener(eventListener);
		return 0;
	}

	/// <summary>
	/// Takes the order id as a string, so it is passed through without any numeric conversion.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int RemoveShopOrder(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		string tid = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaHelper.RemoveShopOrder(tid);
		return 0;
	}

	/// <summary>
	/// The only callback that accepts more than one argument count. It reads the stack size with
	/// lua_gettop instead of using CheckArgsCount and chooses the LuaHelper overload from that
	/// size. One argument calls SaveShopOrders(strOrder), two add the chance string, and any other
	/// count raises a Lua error naming the method. An explicit nil passed as the second argument
	/// still counts, giving a stack size of 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveShopOrders(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 1)
		{
			string strOrder = LuaScriptMgr.GetLuaString(L, 1);
			LuaFramework.LuaHelper.SaveShopOrders(strOrder);
			return 0;
		}
		else if (count == 2)
		{
			string strOrder = LuaScriptMgr.GetLuaString(L, 1);
			string chance = LuaScriptMgr.GetLuaString(L, 2);
			LuaFramework.LuaHelper.SaveShopOrders(strOrder, chance);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: LuaFramework.LuaHelper.SaveShopOrders");
			return 0;
		}
	}

	/// <summary>
	/// GetShopOrders and GetOneShopOrder both take no arguments and push one string.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetShopOrders(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = LuaFramework.LuaHelper.GetShopOrders();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetOneShopOrder(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		string o = LuaFramework.LuaHelper.GetOneShopOrder();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
