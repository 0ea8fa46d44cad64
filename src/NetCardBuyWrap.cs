/*
 * Exposes NetCardBuy objects to Lua scripts. Register installs a New constructor, a GetClassType
 * query and seven property-style fields, each backed by a getter and setter callback in this
 * class. When Lua reads or writes one of those fields, the matching callback takes the object from
 * stack slot 1 and checks it. It then either pushes the C# field's value or assigns the value
 * found in slot 3. Every getter and setter repeats the same null check and error wording, so
 * adding a field takes a get_/set_ pair plus an entry in the fields array.
 */
using System;
using LuaInterface;

public class NetCardBuyWrap
{
	/// <summary>
	/// Cached once for this class and returned unchanged by every GetClassType call.
	/// </summary>
	static Type classType = typeof(NetCardBuy);

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateNetCardBuy(IntPtr L)
	{
		// lua_gettop gives the number of arguments Lua passed; only the empty call is accepted, so
		// NetCardBuy.New() builds an object and NetCardBuy.New(1) falls through to the error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			NetCardBuy obj = new NetCardBuy();
			LuaScriptMgr.PushObject(L, obj);
			// Returning 1 tells Lua that one value, the new object, was pushed as the call's
			// result.
			return 1;
		}

		// Any other argument count is reported to the script as a Lua error naming NetCardBuy.New.
		LuaDLL.luaL_error(L, "invalid arguments to method: NetCardBuy.New");
		return 0;
	}

    public static void Register(IntPtr L)
    {
        // Methods callable on the NetCardBuy table itself: New builds an instance and GetClassType
        // returns the cached Type.
        LuaMethod[] regs = new LuaMethod[]
        {
            new LuaMethod("New", _CreateNetCardBuy),
            new LuaMethod("GetClassType", GetClassType),
        };

        // Each LuaField ties a Lua member name to one getter and one setter below; the string is
        // the member name scripts use, so the string and the callbacks must name the same C#
        // field.
        LuaField[] fields = new LuaField[]
        {
            new LuaField("CanBuyNum", get_CanBuyNum, set_CanBuyNum),
            new LuaField("State", get_State, set_State),
            new LuaField("Goods", get_Goods, set_Goods),
            new LuaField("Id", get_Id, set_Id),
            new LuaField("Gold", get_Gold, set_Gold),
            new LuaField("Diamond", get_Diamond, set_Diamond),
            new LuaField("VIPInfo", get_VIPInfo, set_VIPInfo),
        };

        // Registers the table under the name NetCardBuy with object as its base type, binding the
        // methods and fields above to the NetCardBuy type.
        LuaScriptMgr.RegisterLib(L, "NetCardBuy", typeof(NetCardBuy), regs, fields, typeof(object));
    }

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_CanBuyNum(IntPtr L)
	{
		// Slot 1 holds the Lua value being indexed; GetLuaObject maps it to its C# object, and the
		// cast throws InvalidCastException if that object is some other type, while null passes
		// through.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		// A null object becomes a Lua error whose text depends on the Lua type in slot 1: a table
		// gets the unknown-member message, and anything else, such as nil, gets the index-on-nil
		// message.
		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanBuyNum");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanBuyNum on a nil value");
			}
		}

		// The int is pushed as a Lua number and 1 is returned, meaning one result for the field
		// read.
		LuaScriptMgr.Push(L, obj.CanBuyNum);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_State(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name State");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index State on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.State);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Goods(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Goods");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Goods on a nil value");
			}
		}

		// Goods is a List<CommonItem>, so it goes through PushObject instead of the numeric Push
		// used for the int fields.
		LuaScriptMgr.PushObject(L, obj.Goods);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Id(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Id on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Id);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Gold(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Gold");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Gold on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Gold);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Diamond(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Diamond");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Diamond on a nil value");
			}
		}

		LuaScriptMgr.Push(L, obj.Diamond);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_VIPInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name VIPInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index VIPInfo on a nil value");
			}
		}

		// VIPInfo is likewise pushed with PushObject; the Goods and VIPInfo getters differ from
		// the int getters only in this call.
		LuaScriptMgr.PushObject(L, obj.VIPInfo);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_CanBuyNum(IntPtr L)
	{
		// Setters use the same object lookup and null handling as the getters; only the final
		// assignment differs.
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name CanBuyNum");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index CanBuyNum on a nil value");
			}
		}

		// The new value is read from slot 3, and slot 2 is not read here. The (int) cast drops any
		// fraction toward zero, so 7.9 stores 7 and -7.9 stores -7. Returning 0 means nothing is
		// pushed back.
		obj.CanBuyNum = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_State(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name State");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index State on a nil value");
			}
		}

		// State, like Id, Gold and Diamond, goes through the same int truncation as CanBuyNum.
		obj.State = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Goods(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Goods");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Goods on a nil value");
			}
		}

		// GetNetObject fetches the slot 3 value as a List<CommonItem>, and the explicit cast
		// throws if the returned object is of another type. If it yields null, Goods becomes null.
		obj.Goods = (System.Collections.Generic.List<CommonItem>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.List<CommonItem>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Id(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Id");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Id on a nil value");
			}
		}

		obj.Id = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Gold(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Gold");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Gold on a nil value");
			}
		}

		obj.Gold = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Diamond(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name Diamond");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index Diamond on a nil value");
			}
		}

		obj.Diamond = (int)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_VIPInfo(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		NetCardBuy obj = (NetCardBuy)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			{
				LuaDLL.luaL_error(L, "unknown member name VIPInfo");
			}
			else
			{
				LuaDLL.luaL_error(L, "attempt to index VIPInfo on a nil value");
			}
		}

		// VIPInfo is taken from slot 3 the same way as Goods, replacing the reference the object
		// held.
		obj.VIPInfo = (VIPInfo)LuaScriptMgr.GetNetObject(L, 3, typeof(VIPInfo));
		return 0;
	}
}
