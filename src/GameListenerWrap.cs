/*
 * Exposes GameListener to Lua scripts as a library named "GameListener". Register pairs each
 * script-visible name with a static callback and passes the table to LuaScriptMgr.RegisterLib,
 * with no fields. The callbacks read their arguments from the Lua stack by position, convert them
 * to the C# parameter types and call into GameListener. Each returns the number of values it
 * pushed back to Lua. Register has to run against a Lua state before scripts can call any of these
 * names.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class GameListenerWrap
{
	public static void Register(IntPtr L)
	{
		// These strings are the names Lua code calls; "New" maps to the constructor callback
		// rather than to a GameListener method.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("Init", Init),
			new LuaMethod("BuyEvent", BuyEvent),
			new LuaMethod("Login", Login),
			new LuaMethod("Share", Share),
			new LuaMethod("SaveDiamond", SaveDiamond),
			new LuaMethod("SendEconomy", SendEconomy),
			new LuaMethod("SetEconomy", SetEconomy),
			new LuaMethod("TrackEvent", TrackEvent),
			new LuaMethod("TrackRichEvent", TrackRichEvent),
			new LuaMethod("didReceiveConversionData", didReceiveConversionData),
			new LuaMethod("New", _CreateGameListener),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[0];

		LuaScriptMgr.RegisterLib(L, "GameListener", typeof(GameListener), regs, fields, typeof(System.Object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGameListener(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Construction accepts only an empty argument list; any argument raises a Lua error and no
		// object is created.
		if (count == 0)
		{
			GameListener obj = new GameListener();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: GameListener.New");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes the cached System.Type of GameListener and reports one return value.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	static Type classType = typeof(GameListener);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Init(IntPtr L)
	{
		// CheckArgsCount rejects a call with any argument, so scripts must call this with none.
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameListener.Init();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int BuyEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 6);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// The cast to int drops the fractional part of the Lua number, so 2.9 arrives as 2.
		System.Int32 arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		System.String arg2 = LuaScriptMgr.GetLuaString(L, 3);
		System.String arg3 = LuaScriptMgr.GetLuaString(L, 4);
		System.Double arg4 = (double)LuaScriptMgr.GetNumber(L, 5);
		System.Int32 arg5 = (int)LuaScriptMgr.GetNumber(L, 6);
		GameListener.BuyEvent(arg0, arg1, arg2, arg3, arg4, arg5);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Login(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameListener.Login();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Share(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameListener.Share();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SaveDiamond(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		GameListener.SaveDiamond();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendEconomy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		GameListener.SendEconomy(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SetEconomy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Narrowing to float can lose precision on large or finely fractional values.
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 2);
		GameListener.SetEconomy(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TrackEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.String arg1 = LuaScriptMgr.GetLuaString(L, 2);
		GameListener.TrackEvent(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int TrackRichEvent(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 1);
		// Unlike the other arguments, this one is read as a wrapped .NET object of the dictionary
		// type rather than as a Lua string or number.
		System.Collections.Generic.Dictionary<string, string> arg1 = (System.Collections.Generic.Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.Dictionary<System.String, System.String>));
		GameListener.TrackRichEvent(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int didReceiveConversionData(IntPtr L)
	{
		// The count of two includes the receiver, so Lua calls this method-style, with the
		// GameListener instance in slot 1 and the string in slot 2.
		LuaScriptMgr.CheckArgsCount(L, 2);
		GameListener obj = (GameListener)LuaScriptMgr.GetNetObjectSelf(L, 1, "GameListener");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.didReceiveConversionData(arg0);
		return 0;
	}
}
