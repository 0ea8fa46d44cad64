/*
 * Binds the static LuaFramework.LuaNetworkHelper into Lua: Register lists each Lua name with its
 * C# callback and installs them all as one library table. Every request callback reads its
 * arguments off the Lua stack, checks their count, converts Lua numbers to int, calls the helper
 * method of the same name and returns 0, which tells Lua that no results were pushed. New raises a
 * Lua error because the helper has no constructor, and GetClassType hands Lua the helper's Type.
 * Adding a request needs both a callback here and an entry in Register's table.
 */
using System;
using LuaInterface;

/// <summary>
/// Exposes the static LuaFramework.LuaNetworkHelper to Lua: each entry checks its arguments and sends
/// the request; the answers are handled where the C# requests' answers are.
/// </summary>
public class LuaFramework_LuaNetworkHelperWrap
{
	/// <summary>
	/// Cached Type of the helper, pushed to Lua by GetClassType.
	/// </summary>
	private static Type classType = typeof(LuaFramework.LuaNetworkHelper);

	public static void Register(IntPtr L)
	{
		// The first string of each entry is the name Lua calls; it need not match the C# method,
		// though here each one does.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("SendRequest", SendRequest),
			new LuaMethod("SendRequestEntryGoldFight", SendRequestEntryGoldFight),
			new LuaMethod("SendRequestAncientFight", SendRequestAncientFight),
			new LuaMethod("SendRequestGetDataVersion", SendRequestGetDataVersion),
			new LuaMethod("SendRequestVersionWithScene", SendRequestVersionWithScene),
			new LuaMethod("SendRequestGetMailData", SendRequestGetMailData),
			new LuaMethod("SendRequestReceiveMail", SendRequestReceiveMail),
			new LuaMethod("SendRequestReceiveAllMail", SendRequestReceiveAllMail),
			new LuaMethod("SendRequestGetRoulette", SendRequestGetRoulette),
			new LuaMethod("SendRequestTurnOneRoulette", SendRequestTurnOneRoulette),
			new LuaMethod("SendRequestLottery", SendRequestLottery),
			new LuaMethod("SendRequestSellSoldier", SendRequestSellSoldier),
			new LuaMethod("SendRequestSellItem", SendRequestSellItem),
			new LuaMethod("SendRequestPutOnEquipment", SendRequestPutOnEquipment),
			new LuaMethod("SendRequestPutOffEquipment", SendRequestPutOffEquipment),
			new LuaMethod("SendRequestUpgradeEquipment", SendRequestUpgradeEquipment),
			new LuaMethod("SendRequestTransferEquipment", SendRequestTransferEquipment),
			new LuaMethod("SendRequestPvpShop", SendRequestPvpShop),
			new LuaMethod("SendRequestPvpBuy", SendRequestPvpBuy),
			new LuaMethod("SendRequestCardShop", SendRequestCardShop),
			new LuaMethod("SendRequestCardBuy", SendRequestCardBuy),
			new LuaMethod("SendRequestReviewCardBuy", SendRequestReviewCardBuy),
			new LuaMethod("SendRequestSaveFormation", SendRequestSaveFormation),
			new LuaMethod("SendRequestPlayerNameData", SendRequestPlayerNameData),
			new LuaMethod("SendRequestUpdateLockState", SendRequestUpdateLockState),
			new LuaMethod("SendCardShopData", SendCardShopData),
			new LuaMethod("SendRequestReviewCardShop", SendRequestReviewCardShop),
			new LuaMethod("SendRequestGetFriendInfoData", SendRequestGetFriendInfoData),
			new LuaMethod("New", _CreateLuaFramework_LuaNetworkHelper),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Installs the entries under the dotted name, so Lua code calls them as
		// LuaFramework.LuaNetworkHelper.SendRequest(...).
		LuaScriptMgr.RegisterLib(L, "LuaFramework.LuaNetworkHelper", regs);
	}

	/// <summary>
	/// Any call from Lua to New ends in a Lua error; there is no instance to build.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateLuaFramework_LuaNetworkHelper(IntPtr L)
	{
		LuaDLL.luaL_error(L, "LuaFramework.LuaNetworkHelper class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Pushes one value, the Type, and returns 1 so Lua receives it as the call's result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequest(IntPtr L)
	{
		// One string sends the route with no payload, two send the route and its JSON.
		int count = LuaDLL.lua_gettop(L);

		// With exactly one argument it must be a string; SendRequest(r) with a single string sends
		// r with no body.
		if (count == 1 && LuaScriptMgr.CheckTypes(L, 1, typeof(string)))
		{
			string route = LuaScriptMgr.GetLuaString(L, 1);
			LuaFramework.LuaNetworkHelper.SendRequest(route);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckParamsType(L, typeof(string), 1, 2))
		{
			string route = LuaScriptMgr.GetLuaString(L, 1);
			string jsonData = LuaScriptMgr.GetLuaString(L, 2);
			LuaFramework.LuaNetworkHelper.SendRequest(route, jsonData);
			return 0;
		}
		else
		{
			// Any other shape, such as no arguments, three arguments or a number as the route,
			// ends in a Lua error instead of a send.
			LuaDLL.luaL_error(L, "invalid arguments to method: LuaFramework.LuaNetworkHelper.SendRequest");
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestEntryGoldFight(IntPtr L)
	{
		// CheckArgsCount rejects any other argument count before the value is read.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The Lua number is cast to int, which drops the fraction toward zero: 12.9 becomes 12 and
		// -1.5 becomes -1.
		int levelId = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestEntryGoldFight(levelId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestAncientFight(IntPtr L)
	{
		// Takes no arguments; the count check makes a call with an extra argument fail instead of
		// ignoring it.
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestAncientFight();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestGetDataVersion(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestGetDataVersion();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestVersionWithScene(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestVersionWithScene();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestGetMailData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestGetMailData();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestReceiveMail(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The mail id comes from position 1 and is truncated to int like every numeric argument
		// here.
		int mailId = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestReceiveMail(mailId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestReceiveAllMail(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestReceiveAllMail();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestGetRoulette(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestGetRoulette();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestTurnOneRoulette(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestTurnOneRoulette();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestLottery(IntPtr L)
	{
		// Lottery takes exactly one argument from Lua, the id at position 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int id = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestLottery(id);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestSellSoldier(IntPtr L)
	{
		// A single soldier id; a call with no arguments or with two fails at the count check.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int soldierId = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestSellSoldier(soldierId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestSellItem(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Order matters: position 1 is the equipment id and position 2 the count, so Lua must pass
		// them in that order.
		int equipmentId = (int)LuaScriptMgr.GetNumber(L, 1);
		int num = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaNetworkHelper.SendRequestSellItem(equipmentId, num);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestPutOnEquipment(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Soldier first, equipment second; SendRequestPutOffEquipment below reads them in the same
		// order.
		int soldierId = (int)LuaScriptMgr.GetNumber(L, 1);
		int equipmentId = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaNetworkHelper.SendRequestPutOnEquipment(soldierId, equipmentId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestPutOffEquipment(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int soldierId = (int)LuaScriptMgr.GetNumber(L, 1);
		int equipmentId = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaNetworkHelper.SendRequestPutOffEquipment(soldierId, equipmentId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestUpgradeEquipment(IntPtr L)
	{
		// One argument, the equipment id, read from position 1.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int equipmentId = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestUpgradeEquipment(equipmentId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestTransferEquipment(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int equipmentId = (int)LuaScriptMgr.GetNumber(L, 1);
		// Position 1 is the equipment id and position 2 the target equipment id, passed on in that
		// order.
		int equipmentTargetId = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaNetworkHelper.SendRequestTransferEquipment(equipmentId, equipmentTargetId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestPvpShop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int refresh = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestPvpShop(refresh);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestPvpBuy(IntPtr L)
	{
		// goodid comes from position 1; SendRequestCardBuy and SendRequestReviewCardBuy below read
		// their good id the same way.
		LuaScriptMgr.CheckArgsCount(L, 1);
		int goodid = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestPvpBuy(goodid);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestCardShop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		int refresh = (int)LuaScriptMgr.GetNumber(L, 1);
		// Two numbers, refresh and then type, both truncated to int.
		int type = (int)LuaScriptMgr.GetNumber(L, 2);
		LuaFramework.LuaNetworkHelper.SendRequestCardShop(refresh, type);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestCardBuy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int goodid = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestCardBuy(goodid);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestReviewCardBuy(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int goodid = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestReviewCardBuy(goodid);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestSaveFormation(IntPtr L)
	{
		// Three arguments: the main team number and two Lua tables of numbers.
		LuaScriptMgr.CheckArgsCount(L, 3);
		int mainTeam = (int)LuaScriptMgr.GetNumber(L, 1);
		// GetArrayNumber<int> turns the Lua table at position 2 into an int[]; teamB is read the
		// same way from position 3.
		int[] teamA = LuaScriptMgr.GetArrayNumber<int>(L, 2);
		int[] teamB = LuaScriptMgr.GetArrayNumber<int>(L, 3);
		LuaFramework.LuaNetworkHelper.SendRequestSaveFormation(mainTeam, teamA, teamB);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestPlayerNameData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The name string is passed on as read, with no length or content check here.
		string str = LuaScriptMgr.GetLuaString(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestPlayerNameData(str);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestUpdateLockState(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The soldier id is the only argument read from Lua.
		int soldierId = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestUpdateLockState(soldierId);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendCardShopData(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// The single value is read as a number; SendRequestReviewCardShop below reads its argument
		// the same way.
		int value = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendCardShopData(value);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestReviewCardShop(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		int value = (int)LuaScriptMgr.GetNumber(L, 1);
		LuaFramework.LuaNetworkHelper.SendRequestReviewCardShop(value);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int SendRequestGetFriendInfoData(IntPtr L)
	{
		// A zero-argument entry like SendRequestGetMailData: only the count is checked before the
		// call.
		LuaScriptMgr.CheckArgsCount(L, 0);
		LuaFramework.LuaNetworkHelper.SendRequestGetFriendInfoData();
		return 0;
	}
}
