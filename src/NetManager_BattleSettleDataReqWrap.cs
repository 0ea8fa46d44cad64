/*
 * Exposes NetManager.BattleSettleDataReq to Lua with a parameterless New, GetClassType and two
 * callbacks that forward to SendRequestBattleSettle and OnResponseBattleSettle. The send callback
 * takes twelve positional arguments, ten ints and two List<int> values, and passes them on in the
 * same order.
 */
using System;
using LuaInterface;

public class NetManager_BattleSettleDataReqWrap
{
	static Type classType = typeof(NetManager.BattleSettleDataReq);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNetManager_BattleSettleDataReq(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			NetManager.BattleSettleDataReq obj = new NetManager.BattleSettleDataReq();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: NetManager.BattleSettleDataReq.New");
		return 0;
	}

    public static void Register(IntPtr L)
    {
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("SendRequestBattleSettle", SendRequestBattleSettle),
            new LuaMethod("OnResponseBattleSettle", OnResponseBattleSettle),
            new LuaMethod("New", _CreateNetManager_BattleSettleDataReq),
            new LuaMethod("GetClassType", GetClassType),
        };

        LuaField[] fields = new LuaField[]
        {

        };

        LuaScriptMgr.RegisterLib(L, "NetManager.BattleSettleDataReq", typeof(NetManager.BattleSettleDataReq), regs, fields, typeof(object));
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestBattleSettle(IntPtr L)
	{
		// Exactly twelve arguments are checked for, so a script has to fill every position. Slots
		// 5 and 6 hold the lists, and the other ten slots hold numbers truncated to int.
		LuaScriptMgr.CheckArgsCount(L, 12);
		int arg0 = (int)LuaScriptMgr.GetNumber(L, 1);
		int arg1 = (int)LuaScriptMgr.GetNumber(L, 2);
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 3);
		int arg3 = (int)LuaScriptMgr.GetNumber(L, 4);
		// Slots 5 and 6 are converted with GetNetObject, and the explicit casts throw if either
		// resolves to an object that is not a List<int>.
		System.Collections.Generic.List<int> arg4 = (System.Collections.Generic.List<int>)LuaScriptMgr.GetNetObject(L, 5, typeof(System.Collections.Generic.List<int>));
		System.Collections.Generic.List<int> arg5 = (System.Collections.Generic.List<int>)LuaScriptMgr.GetNetObject(L, 6, typeof(System.Collections.Generic.List<int>));
		int arg6 = (int)LuaScriptMgr.GetNumber(L, 7);
		int arg7 = (int)LuaScriptMgr.GetNumber(L, 8);
		int arg8 = (int)LuaScriptMgr.GetNumber(L, 9);
		int arg9 = (int)LuaScriptMgr.GetNumber(L, 10);
		int arg10 = (int)LuaScriptMgr.GetNumber(L, 11);
		int arg11 = (int)LuaScriptMgr.GetNumber(L, 12);		
		// Arguments are forwarded in slot order, arg0 from slot 1 up to arg11 from slot 12.
		NetManager.BattleSettleDataReq.SendRequestBattleSettle(arg0,arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9,arg10,arg11);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int OnResponseBattleSettle(IntPtr L)
	{
		// The response callback takes one NetEventBase from slot 1 and pushes nothing back.
		LuaScriptMgr.CheckArgsCount(L, 1);
		NetEventBase arg0 = (NetEventBase)LuaScriptMgr.GetNetObject(L, 1, typeof(NetEventBase));
		NetManager.BattleSettleDataReq.OnResponseBattleSettle(arg0);
		return 0;
	}
}
