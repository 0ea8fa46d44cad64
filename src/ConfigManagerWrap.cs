/*
 * Exposes ConfigManager's static settings and its SetConfig and SetValue operations to Lua
 * scripts. Register builds a table of callable methods and a table of fields, then passes both to
 * LuaScriptMgr.RegisterLib under the Lua name "ConfigManager". Scripts can use these names only
 * after Register has run on that Lua state. Each field's get_ and set_ callback reads or writes a
 * static member of ConfigManager directly, so Lua and C# share one copy of every value. Every
 * callback follows the Lua C-function convention: its return value is the number of results it
 * left on the Lua stack.
 */
using System;
using LuaInterface;


public class ConfigManagerWrap
{
	public ConfigManagerWrap()
	{
	}

	/// <summary>
	/// Cached type object that GetClassType hands back to Lua, so that call does no lookup of its
	/// own.
	/// </summary>
	static Type classType = typeof(ConfigManager);

	/// <summary>
	/// Call once per Lua state before any script touches ConfigManager. Each LuaMethod binds a
	/// Lua-visible name to a callback, so Lua's New reaches _CreateConfigManager. Each LuaField
	/// pairs the getter used when Lua reads the name with the setter used when Lua assigns to it.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
				new LuaMethod("SetConfig", SetConfig),
				new LuaMethod("SetValue", SetValue),
				new LuaMethod("New", _CreateConfigManager),
				new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
				new LuaField("type", get_type, set_type),
				new LuaField("language", get_language, set_language),
				new LuaField("sdk", get_sdk, set_sdk),
				new LuaField("allowedChangedLanguage", get_allowedChangedLanguage, set_allowedChangedLanguage),
				new LuaField("bundleIdentifier", get_bundleIdentifier, set_bundleIdentifier),
				new LuaField("smsPay", get_smsPay, set_smsPay),
				new LuaField("smsPay_migu", get_smsPay_migu, set_smsPay_migu),
				new LuaField("smsPay_unipay", get_smsPay_unipay, set_smsPay_unipay),
				new LuaField("smsPay_dianxin", get_smsPay_dianxin, set_smsPay_dianxin),
				new LuaField("discount_shop", get_discount_shop, set_discount_shop),
				new LuaField("defaultShowHP", get_defaultShowHP, set_defaultShowHP),
				new LuaField("dailyExpense", get_dailyExpense, set_dailyExpense),
				new LuaField("monthExpense", get_monthExpense, set_monthExpense),
				new LuaField("fightPackage", get_fightPackage, set_fightPackage),
				new LuaField("updateWebUrl", get_updateWebUrl, set_updateWebUrl),
				new LuaField("serverId", get_serverId, set_serverId),
				new LuaField("AdaLanguage", get_AdaLanguage, set_AdaLanguage),
				new LuaField("checking", get_checking, set_checking),
				new LuaField("loadServerList", get_loadServerList, set_loadServerList),
				new LuaField("urlServerList", get_urlServerList, set_urlServerList),
				new LuaField("downLatestVersion", get_downLatestVersion, set_downLatestVersion),
				new LuaField("facebook", get_facebook, set_facebook),
		};

		// Registers the library under the global name "ConfigManager", with System.Object passed
		// as the base type.
		LuaScriptMgr.RegisterLib(L, "ConfigManager", typeof(ConfigManager), methods, fields, typeof(System.Object));
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int _CreateConfigManager(IntPtr L)
	{
		// lua_gettop gives the number of arguments the script passed, which is the only check this
		// constructor makes.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			// Only a call with no arguments creates an instance. The new object is pushed as the
			// single result, so ConfigManager.New() in Lua yields one value.
			ConfigManager obj = new ConfigManager();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error in the calling script, so an argument such as
			// ConfigManager.New(1) fails there. The return 0 after it exists only to satisfy the
			// C# compiler.
			LuaDLL.luaL_error(L, "invalid arguments to method: ConfigManager.New");
			return 0;
		}
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached Type itself, not an instance, so Lua receives the same object on every
		// call.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_type(IntPtr L)
	{
		// The enum value is boxed as Enum before it is pushed, so Lua receives an enum object
		// rather than a plain number. The same cast appears in get_language.
		LuaScriptMgr.Push(L, (Enum)ConfigManager.type);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_language(IntPtr L)
	{
		LuaScriptMgr.Push(L, (Enum)ConfigManager.language);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_sdk(IntPtr L)
	{
		// Getters read no arguments from the stack; each pushes the current static value as one
		// result.
		LuaScriptMgr.Push(L, ConfigManager.sdk);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_allowedChangedLanguage(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.allowedChangedLanguage);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_bundleIdentifier(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.bundleIdentifier);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_smsPay(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.smsPay);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_smsPay_migu(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.smsPay_migu);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_smsPay_unipay(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.smsPay_unipay);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_smsPay_dianxin(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.smsPay_dianxin);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_discount_shop(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.discount_shop);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_defaultShowHP(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.defaultShowHP);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_dailyExpense(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.dailyExpense);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_monthExpense(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.monthExpense);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_fightPackage(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.fightPackage);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_updateWebUrl(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.updateWebUrl);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_serverId(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.serverId);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_AdaLanguage(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.AdaLanguage);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_checking(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.checking);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_loadServerList(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.loadServerList);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_urlServerList(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.urlServerList);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_downLatestVersion(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.downLatestVersion);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int get_facebook(IntPtr L)
	{
		LuaScriptMgr.Push(L, ConfigManager.facebook);
		return 1;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_type(IntPtr L)
	{
		// In a Lua field assignment the stack holds the object, then the key, then the new value,
		// so every setter reads slot 3. GetNetObject is asked for a ClientType and the result is
		// unboxed to that enum.
		ConfigManager.type = (ConfigManager.ClientType)LuaScriptMgr.GetNetObject(L, 3, typeof(ConfigManager.ClientType));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_language(IntPtr L)
	{
		ConfigManager.language = (ConfigManager.LanguageType)LuaScriptMgr.GetNetObject(L, 3, typeof(ConfigManager.LanguageType));
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_sdk(IntPtr L)
	{
		// String settings are read from slot 3 with GetString and stored as returned.
		ConfigManager.sdk = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_allowedChangedLanguage(IntPtr L)
	{
		// Boolean settings such as this one take slot 3 through GetBoolean. A setter returns 0
		// because an assignment yields no results.
		ConfigManager.allowedChangedLanguage = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_bundleIdentifier(IntPtr L)
	{
		ConfigManager.bundleIdentifier = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_smsPay(IntPtr L)
	{
		ConfigManager.smsPay = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_smsPay_migu(IntPtr L)
	{
		ConfigManager.smsPay_migu = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_smsPay_unipay(IntPtr L)
	{
		ConfigManager.smsPay_unipay = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_smsPay_dianxin(IntPtr L)
	{
		ConfigManager.smsPay_dianxin = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_discount_shop(IntPtr L)
	{
		ConfigManager.discount_shop = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_defaultShowHP(IntPtr L)
	{
		// The Lua number arrives as a double, and the int cast drops the fraction toward zero: 2.9
		// stores 2 and -2.9 stores -2. serverId is stored the same way.
		ConfigManager.defaultShowHP = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_dailyExpense(IntPtr L)
	{
		// No int cast is applied here, so the number from GetNumber is assigned as read.
		// monthExpense is handled the same way.
		ConfigManager.dailyExpense = LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_monthExpense(IntPtr L)
	{
		ConfigManager.monthExpense = LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_fightPackage(IntPtr L)
	{
		ConfigManager.fightPackage = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_updateWebUrl(IntPtr L)
	{
		ConfigManager.updateWebUrl = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_serverId(IntPtr L)
	{
		ConfigManager.serverId = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_AdaLanguage(IntPtr L)
	{
		ConfigManager.AdaLanguage = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_checking(IntPtr L)
	{
		ConfigManager.checking = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_loadServerList(IntPtr L)
	{
		ConfigManager.loadServerList = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_urlServerList(IntPtr L)
	{
		ConfigManager.urlServerList = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_downLatestVersion(IntPtr L)
	{
		ConfigManager.downLatestVersion = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int set_facebook(IntPtr L)
	{
		ConfigManager.facebook = LuaScriptMgr.GetBoolean(L, 3);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetConfig(IntPtr L)
	{
		// CheckArgsCount requires exactly one argument. Unlike the field setters, this method
		// reads from slot 1 because it is called as a plain function with no object or key ahead
		// of its argument.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string JsonData = LuaScriptMgr.GetLuaString(L, 1);
		// All work on the string is left to ConfigManager.SetConfig. Nothing is pushed back, so
		// the Lua call returns nothing.
		ConfigManager.SetConfig(JsonData);
		return 0;
	}

	[MonoPInvokeCallbackAttribute(typeof(LuaCSFunction))]
	static int SetValue(IntPtr L)
	{
		// Exactly two arguments are required. Slot 1 is the key and slot 2 is the value, and both
		// are read as strings, so a number given from Lua reaches ConfigManager.SetValue as text
		// if GetLuaString accepts it.
		LuaScriptMgr.CheckArgsCount(L, 2);
		string Key = LuaScriptMgr.GetLuaString(L, 1);
		string Value = LuaScriptMgr.GetLuaString(L, 2);
		ConfigManager.SetValue(Key, Value);
		return 0;
	}
}
