/*
 * Exposes NetManager.BattleDataReq to Lua with a parameterless New, GetClassType and five static
 * callbacks. Each callback checks an exact argument count, converts the arguments and calls the C#
 * method of the same name. Two send calls take numeric and list arguments, and three response
 * calls take a single NetEventBase. None returns a value to Lua.
 */
using System;
using LuaInterface;

public class NetManager_BattleDataReqWrap
{
	static Type classType = typeof(NetManager.BattleDataReq);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNetManager_BattleDataReq(IntPtr L)
	{
		// Only a call with no arguments builds an instance; any count above zero reaches the error
		// below.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			NetManager.BattleDataReq obj = new NetManager.BattleDataReq();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: NetManager.BattleDataReq.New");
		return 0;
	}

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("SendRequestGoldCopiesData", SendRequestGoldCopiesData),
            new LuaMethod("OnResponeGoldCopiesData", OnResponeGoldCopiesData),
            new LuaMethod("SendRequestNormalFight", SendRequestNormalFight),
            new LuaMethod("OnResponseNormalFight", OnResponseNormalFight),
            new LuaMethod("OnResponeTribeBossFight", OnResponeTribeBossFight),
            new LuaMethod("New", _CreateNetManager_BattleDataReq),
            new LuaMethod("GetClassType", GetClassType),
        };

        // The fields array is empty, so instances expose no readable or writable members through
        // this wrapper.
        LuaField[] fields = new LuaField[]
        {
            
        };

        // Registered with its type and object as base type, the same form as the NetCardBuy
        // wrapper.
        LuaScriptMgr.RegisterLib(L, "NetManager.BattleDataReq", typeof(NetManager.BattleDataReq), regs, fields, typeof(object));
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestGoldCopiesData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single Lua number is truncated to int before being passed on.
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		NetManager.BattleDataReq.SendRequestGoldCopiesData(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResponeGoldCopiesData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		NetEventBase arg0 = (NetEventBase)LuaScriptMgr.GetNetObject(L, 1, typeof(NetEventBase));
		NetManager.BattleDataReq.OnResponeGoldCopiesData(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestNormalFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		// The list is fetched from slot 2 between the ints in slots 1 and 3, so scripts must pass
		// arguments in exactly this order.
		System.Collections.Generic.List<int> arg1 = (System.Collections.Generic.List<int>)LuaScriptMgr.GetNetObject(L, 2, typeof(System.Collections.Generic.List<int>));
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		NetManager.BattleDataReq.SendRequestNormalFight(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResponseNormalFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		NetEventBase arg0 = (NetEventBase)LuaScriptMgr.GetNetObject(L, 1, typeof(NetEventBase));
		NetManager.BattleDataReq.OnResponseNormalFight(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResponeTribeBossFight(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		NetEventBase arg0 = (NetEventBase)LuaScriptMgr.GetNetObject(L, 1, typeof(NetEventBase));
		NetManager.BattleDataReq.OnResponeTribeBossFight(arg0);
		return 0;
	}
}
