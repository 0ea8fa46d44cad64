/// <summary>
/// Exposes the static members of SDKHelp to Lua scripts as a library named "SDKHelp". Register
/// builds one table of method bindings and one of field bindings and hands both to
/// LuaScriptMgr.RegisterLib for a given Lua state. Each binding is a static callback that checks or
/// counts its arguments on the Lua stack, reads them by position, calls the matching SDKHelp static
/// member, pushes any result, and returns how many values it pushed. Field getters and setters read
/// and write SDKHelp's static fields directly, so Lua and C# share that state. Register must run on
/// a state before any script uses SDKHelp.
/// </summary>
public class SDKHelpWrap
{
	public SDKHelpWrap()
	{
	}
	/// <summary>
	/// Cached Type that GetClassType pushes, so each call hands scripts the same Type object.
	/// </summary>
	private static System.Type classType = typeof(SDKHelp);
	/// <summary>
	/// Lua names map one-to-one onto the callbacks below, except "New", which maps to
	/// _CreateSDKHelp. A callback is reachable from Lua only through an entry in these arrays, so
	/// adding a binding means writing the callback and listing it here.
	/// </summary>
	public static void Register(System.IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]{new LuaMethod("Init", new LuaInterface.LuaCSFunction(Init)), new LuaMethod("PopupLogin", new LuaInterface.LuaCSFunction(PopupLogin)), new LuaMethod("GetOperators", new LuaInterface.LuaCSFunction(GetOperators)), new LuaMethod("PaySMS", new LuaInterface.LuaCSFunction(PaySMS)), new LuaMethod("Pay", new LuaInterface.LuaCSFunction(Pay)), new LuaMethod("LogTrigger", new LuaInterface.LuaCSFunction(LogTrigger)), new LuaMethod("GetSid", new LuaInterface.LuaCSFunction(GetSid)), new LuaMethod("OpenUserCenter", new LuaInterface.LuaCSFunction(OpenUserCenter)), new LuaMethod("OpenPayVnpt", new LuaInterface.LuaCSFunction(OpenPayVnpt)), new LuaMethod("Invites", new LuaInterface.LuaCSFunction(Invites)), new LuaMethod("OnShowAD", new LuaInterface.LuaCSFunction(OnShowAD)), new LuaMethod("Share", new LuaInterface.LuaCSFunction(Share)), new LuaMethod("googleSubmitScore", new LuaInterface.LuaCSFunction(googleSubmitScore)), new LuaMethod("submitAchievement", new LuaInterface.LuaCSFunction(submitAchievement)), new LuaMethod("getAllLeaderboardsIntent", new LuaInterface.LuaCSFunction(getAllLeaderboardsIntent)), new LuaMethod("getAchievementsIntent", new LuaInterface.LuaCSFunction(getAchievementsIntent)), new LuaMethod("Evaluate", new LuaInterface.LuaCSFunction(Evaluate)), new LuaMethod("Like", new LuaInterface.LuaCSFunction(Like)), new LuaMethod("Exit", new LuaInterface.LuaCSFunction(Exit)), new LuaMethod("IsOnline", new LuaInterface.LuaCSFunction(IsOnline)), new LuaMethod("GetChannelName", new LuaInterface.LuaCSFunction(GetChannelName)), new LuaMethod("UpdateLogin", new LuaInterface.LuaCSFunction(UpdateLogin)), new LuaMethod("UpdatePlayerInfo", new LuaInterface.LuaCSFunction(UpdatePlayerInfo)), new LuaMethod("CallSdkApiM", new LuaInterface.LuaCSFunction(CallSdkApiM)), new LuaMethod("CallUnityPlayer", new LuaInterface.LuaCSFunction(CallUnityPlayer)), new LuaMethod("GetUnityPlayerInt", new LuaInterface.LuaCSFunction(GetUnityPlayerInt)), new LuaMethod("GetUnityPlayer", new LuaInterface.LuaCSFunction(GetUnityPlayer)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateSDKHelp)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType))};
		// The three LOG_ entries pass null as their setter, so from Lua they can be read but not
		// assigned. The other eight pair a getter with a setter that writes straight through to an
		// SDKHelp static field.
		LuaField[] fields = new LuaField[]{new LuaField("LOG_LOGIN", new LuaInterface.LuaCSFunction(get_LOG_LOGIN), null), new LuaField("LOG_LEVELUP", new LuaInterface.LuaCSFunction(get_LOG_LEVELUP), null), new LuaField("LOG_PAY", new LuaInterface.LuaCSFunction(get_LOG_PAY), null), new LuaField("serverId", new LuaInterface.LuaCSFunction(get_serverId), new LuaInterface.LuaCSFunction(set_serverId)), new LuaField("payUrl", new LuaInterface.LuaCSFunction(get_payUrl), new LuaInterface.LuaCSFunction(set_payUrl)), new LuaField("active", new LuaInterface.LuaCSFunction(get_active), new LuaInterface.LuaCSFunction(set_active)), new LuaField("type", new LuaInterface.LuaCSFunction(get_type), new LuaInterface.LuaCSFunction(set_type)), new LuaField("token", new LuaInterface.LuaCSFunction(get_token), new LuaInterface.LuaCSFunction(set_token)), new LuaField("sms", new LuaInterface.LuaCSFunction(get_sms), new LuaInterface.LuaCSFunction(set_sms)), new LuaField("useLog", new LuaInterface.LuaCSFunction(get_useLog), new LuaInterface.LuaCSFunction(set_useLog)), new LuaField("lastPayChannel", new LuaInterface.LuaCSFunction(get_lastPayChannel), new LuaInterface.LuaCSFunction(set_lastPayChannel))};
		LuaScriptMgr.RegisterLib(L, "SDKHelp", typeof(SDKHelp), methods, fields, typeof(object));
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateSDKHelp(System.IntPtr L)
	{
		// lua_gettop gives the number of values on the stack, which here is the number of
		// arguments the script passed to New.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		if (count == 0)
		{
			SDKHelp obj = new SDKHelp();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// Any argument makes the call fail here instead of building an object; for example,
		// SDKHelp.New(1) has count 1 and reaches this error.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: SDKHelp.New");
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(System.IntPtr L)
	{
		// Returning 1 tells Lua that one value, the Type, was pushed as the result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LOG_LOGIN(System.IntPtr L)
	{
		// The LOG_ getters push fixed literals rather than stored values, so changing a literal
		// changes what every script reading that constant sees.
		LuaScriptMgr.Push(L, "login");
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LOG_LEVELUP(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, "levelup");
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_LOG_PAY(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, "pay");
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_serverId(System.IntPtr L)
	{
		// Getters read the static field at call time, so a script sees any value that C# code
		// assigned after registration, and C# sees values that scripts assign.
		LuaScriptMgr.Push(L, SDKHelp.serverId);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_payUrl(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.payUrl);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_active(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.active);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_type(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.type);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_token(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.token);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_sms(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.sms);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_useLog(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.useLog);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_lastPayChannel(System.IntPtr L)
	{
		LuaScriptMgr.Push(L, SDKHelp.lastPayChannel);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_serverId(System.IntPtr L)
	{
		// The setters read the assigned value from stack slot 3, after the slots holding the
		// target and the field name. A Lua number is truncated to int here; for example, 12.7
		// stores 12 and -1.5 stores -1.
		SDKHelp.serverId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_payUrl(System.IntPtr L)
	{
		SDKHelp.payUrl = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_active(System.IntPtr L)
	{
		SDKHelp.active = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_type(System.IntPtr L)
	{
		SDKHelp.type = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_token(System.IntPtr L)
	{
		SDKHelp.token = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_sms(System.IntPtr L)
	{
		SDKHelp.sms = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_useLog(System.IntPtr L)
	{
		SDKHelp.useLog = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_lastPayChannel(System.IntPtr L)
	{
		SDKHelp.lastPayChannel = LuaScriptMgr.GetString(L, 3);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Init(System.IntPtr L)
	{
		// The arity check runs before SDKHelp.Init, so the SDK call happens only after the check
		// has been made.
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.Init();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PopupLogin(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single argument is read from slot 1 as a string and passed on unchanged.
		string arg = LuaScriptMgr.GetLuaString(L, 1);
		SDKHelp.PopupLogin(arg);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetOperators(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The string result is pushed as the call's only return value, which is why this wrapper
		// returns 1, while the wrappers that return nothing to Lua return 0.
		string result = SDKHelp.GetOperators();
		LuaScriptMgr.Push(L, result);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int PaySMS(System.IntPtr L)
	{
		// Pay and PaySMS take the same seven positional arguments in the same order: cpOrderID,
		// goodsType, goodsID, goodName, goodsDesc, price, count. Scripts rely on this order, so keep
		// the two in step.
		LuaScriptMgr.CheckArgsCount(L, 7);
		string cpOrderID = LuaScriptMgr.GetLuaString(L, 1);
		// goodsType and count are truncated from Lua numbers, for example 3.9 becomes 3. price
		// keeps its fractional part as a double.
		int goodsType = (int)LuaScriptMgr.GetNumber(L, 2);
		string goodsID = LuaScriptMgr.GetLuaString(L, 3);
		string goodName = LuaScriptMgr.GetLuaString(L, 4);
		string goodsDesc = LuaScriptMgr.GetLuaString(L, 5);
		double price = LuaScriptMgr.GetNumber(L, 6);
		int count = (int)LuaScriptMgr.GetNumber(L, 7);
		SDKHelp.PaySMS(cpOrderID, goodsType, goodsID, goodName, goodsDesc, price, count);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Pay(System.IntPtr L)
	{
		// Pay reads the same seven arguments as PaySMS and forwards them to SDKHelp.Pay instead.
		// For example, Pay("o1", 2.8, "g", "n", "d", 6.5, 1) forwards goodsType 2, price 6.5 and
		// count 1.
		LuaScriptMgr.CheckArgsCount(L, 7);
		string cpOrderID = LuaScriptMgr.GetLuaString(L, 1);
		int goodsType = (int)LuaScriptMgr.GetNumber(L, 2);
		string goodsID = LuaScriptMgr.GetLuaString(L, 3);
		string goodName = LuaScriptMgr.GetLuaString(L, 4);
		string goodsDesc = LuaScriptMgr.GetLuaString(L, 5);
		double price = LuaScriptMgr.GetNumber(L, 6);
		int count = (int)LuaScriptMgr.GetNumber(L, 7);
		SDKHelp.Pay(cpOrderID, goodsType, goodsID, goodName, goodsDesc, price, count);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int LogTrigger(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// One string argument, read from slot 1 and forwarded to SDKHelp.LogTrigger.
		string arg = LuaScriptMgr.GetLuaString(L, 1);
		SDKHelp.LogTrigger(arg);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetSid(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The SDK's string result is returned to the script as one value.
		string result = SDKHelp.GetSid();
		LuaScriptMgr.Push(L, result);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OpenUserCenter(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.OpenUserCenter();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OpenPayVnpt(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.OpenPayVnpt();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Invites(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.Invites();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int OnShowAD(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.OnShowAD();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Share(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single string read from slot 1 is the only data passed to SDKHelp.Share.
		string arg = LuaScriptMgr.GetLuaString(L, 1);
		SDKHelp.Share(arg);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int googleSubmitScore(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both the score code and the score value are read as strings, so the value reaches
		// SDKHelp as text rather than as a number.
		string code = LuaScriptMgr.GetLuaString(L, 1);
		string num = LuaScriptMgr.GetLuaString(L, 2);
		SDKHelp.googleSubmitScore(code, num);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int submitAchievement(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// One string argument, read from slot 1.
		string arg = LuaScriptMgr.GetLuaString(L, 1);
		SDKHelp.submitAchievement(arg);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getAllLeaderboardsIntent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.getAllLeaderboardsIntent();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getAchievementsIntent(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.getAchievementsIntent();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Evaluate(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.Evaluate();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Like(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.Like();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Exit(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.Exit();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int IsOnline(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The result is an int pushed as a Lua number, not a boolean. In Lua even 0 counts as true
		// in a condition, so scripts must compare the result to a number rather than test it
		// directly.
		int result = SDKHelp.IsOnline();
		LuaScriptMgr.Push(L, result);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetChannelName(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The channel name comes back to the script as a single string value.
		string result = SDKHelp.GetChannelName();
		LuaScriptMgr.Push(L, result);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int UpdateLogin(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.UpdateLogin();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int UpdatePlayerInfo(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		SDKHelp.UpdatePlayerInfo();
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CallSdkApiM(System.IntPtr L)
	{
		// This wrapper does no arity check. Slot 1 holds the SDK method name and every later slot
		// is gathered into args; for example, CallSdkApiM("m", 1, "a") gives count 3, so two
		// values are gathered from slots 2 and 3.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		string method = LuaScriptMgr.GetLuaString(L, 1);
		object[] args = LuaScriptMgr.GetParamsObject(L, 2, count - 1);
		SDKHelp.CallSdkApiM(method, args);
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int CallUnityPlayer(System.IntPtr L)
	{
		// The call is routed on argument count. With exactly one argument, the name-only overload
		// of SDKHelp.CallUnityPlayer is used.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		if (count == 1)
		{
			string method = LuaScriptMgr.GetLuaString(L, 1);
			SDKHelp.CallUnityPlayer(method);
			return 0;
		}
		else if (LuaScriptMgr.CheckTypes(L, 1, typeof(string)) && LuaScriptMgr.CheckParamsType(L, typeof(object), 2, count - 1))
		{
			string methodName = LuaScriptMgr.GetString(L, 1);
			object[] args = LuaScriptMgr.GetParamsObject(L, 2, count - 1);
			SDKHelp.CallUnityPlayer(methodName, args);
			return 0;
		}
		// This is reached when the slots fail the type checks of the multi-argument branch, and it
		// reports the failed call by method name.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: SDKHelp.CallUnityPlayer");
		return 0;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnityPlayerInt(System.IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The method name in slot 1 is forwarded, and the int result is pushed as a Lua number.
		string method = LuaScriptMgr.GetLuaString(L, 1);
		int result = SDKHelp.GetUnityPlayerInt(method);
		LuaScriptMgr.Push(L, result);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUnityPlayer(System.IntPtr L)
	{
		// This follows the same routing as CallUnityPlayer, but both branches push a single string
		// result and return 1.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		if (count == 1)
		{
			string method = LuaScriptMgr.GetLuaString(L, 1);
			string result = SDKHelp.GetUnityPlayer(method);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (LuaScriptMgr.CheckTypes(L, 1, typeof(string)) && LuaScriptMgr.CheckParamsType(L, typeof(object), 2, count - 1))
		{
			string methodName = LuaScriptMgr.GetString(L, 1);
			object[] args = LuaScriptMgr.GetParamsObject(L, 2, count - 1);
			string value = SDKHelp.GetUnityPlayer(methodName, args);
			LuaScriptMgr.Push(L, value);
			return 1;
		}
		// This returns 0 because no result is pushed when the arguments fail both branches.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: SDKHelp.GetUnityPlayer");
		return 0;
	}
}
