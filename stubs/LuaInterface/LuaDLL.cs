// Stands in for ulua's LuaInterface: the callback delegate and attribute, the type codes and the few raw
// lua_* calls the game makes, over KeraLua (real Lua 5.4).
using System;
using KeraLua;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    [AttributeUsage(AttributeTargets.Method)]
    public class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }

    public enum LuaTypes
    {
        LUA_TNONE = -1, LUA_TNIL, LUA_TBOOLEAN, LUA_TLIGHTUSERDATA, LUA_TNUMBER, LUA_TSTRING, LUA_TTABLE,
        LUA_TFUNCTION, LUA_TUSERDATA, LUA_TTHREAD
    }

    /// <summary>A Lua error: raised by C# for Lua (luaL_error, argument checks) or met by C# calling Lua.</summary>
    public class LuaScriptException : Exception
    {
        public LuaScriptException(string message) : base(message)
        {
        }
    }

    /// <summary>The raw bytes of a Lua string.</summary>
    public class LuaStringBuffer
    {
        public byte[] buffer;

        internal LuaStringBuffer(byte[] buffer)
        {
            this.buffer = buffer;
        }
    }

    public class LuaDLL
    {
        public static int lua_gettop(IntPtr luaState)
        {
            return Lua.FromIntPtr(luaState).GetTop();
        }

        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            return (LuaTypes)Lua.FromIntPtr(luaState).Type(index);
        }

        public static void lua_pushlstring(IntPtr luaState, byte[] str, int size)
        {
            Lua.FromIntPtr(luaState).PushBuffer(size == str.Length ? str : str[..size]);
        }

        // No longjmp out of a C# callback (it kills the runtime): the exception reaches the bridge's
        // trampoline, which hands the message to Lua, where error() is raised.
        public static void luaL_error(IntPtr luaState, string message)
        {
            throw new LuaScriptException(message);
        }
    }
}
