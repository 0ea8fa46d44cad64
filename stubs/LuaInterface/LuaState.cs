// Stands in for ulua's LuaInterface: the Lua state (KeraLua, real Lua 5.4) with the bridge that lets Lua call
// C# and hold C# objects, and LuaFunction, a Lua function held by C#.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using KLFunction = KeraLua.LuaFunction;

namespace LuaInterface
{
    public class LuaState
    {
        // The Lua half of the bridge. A C# function never raises a Lua error itself (a longjmp across managed
        // frames kills the runtime): it returns true and its results, or false and a message, and wrap() makes
        // the false case an error() raised from Lua. lib() gives a class table its field accessors and returns
        // the metatable of its objects; find() resolves a dotted global name.
        const string Bridge = @"
local gc, eq, str, call = ...
local error, rawget, rawset, setmetatable, tostring, type, gmatch, G = error, rawget, rawset, setmetatable, tostring, type, string.gmatch, _G
local function check(ok, ...) if ok then return ... end error((...), 0) end
local function wrap(f) return function(...) return check(f(...)) end end
gc, eq, str, call = wrap(gc), wrap(eq), wrap(str), wrap(call)
local function fail(what, k) error(what .. tostring(k), 3) end
local function meta(t, get, set)
    return { ulua = true, __gc = gc, __eq = eq, __tostring = str, __call = call,
        __index = function(o, k)
            local m = t and rawget(t, k) if m ~= nil then return m end
            local g = get and get[k] if g then return g(o, k) end
            fail('unknown member name ', k) end,
        __newindex = function(o, k, v)
            local s = set and set[k] if s then return s(o, k, v) end
            if get and get[k] then fail('read-only member ', k) end
            fail('unknown member name ', k) end }
end
local function lib(t, get, set)
    setmetatable(t, {
        __index = function(t, k) local g = get[k] if g then return g(t, k) end end,
        __newindex = function(t, k, v)
            local s = set[k] if s then return s(t, k, v) end
            if get[k] then fail('read-only member ', k) end
            rawset(t, k, v) end })
    return meta(t, get, set)
end
local function find(name)
    local v = G
    for k in gmatch(name, '[^.]+') do if type(v) ~= 'table' then return nil end v = v[k] end
    return v
end
return wrap, lib, find, meta()";

        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        // The one managed entry point of every C# function given to Lua; static so the GC never collects it.
        static readonly KLFunction trampoline = Trampoline;

        public IntPtr L;
        internal Lua lua;
        internal int wrap, lib, find;
        internal readonly Dictionary<Type, int> metas = new Dictionary<Type, int>();
        readonly List<LuaCSFunction> funcs = new List<LuaCSFunction>();
        readonly Dictionary<int, object> objs = new Dictionary<int, object>();
        readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        int cache, plainMeta, nextId;

        internal LuaState()
        {
            // Standard libraries open here, as in ulua: the game binds its wraps before LuaScriptMgr.Start.
            lua = new Lua(true);
            lua.Encoding = System.Text.Encoding.UTF8;
            L = lua.Handle;
            states[L] = this;
            lua.NewTable();
            lua.NewTable();
            lua.PushString("v");
            lua.SetField(-2, "__mode");
            lua.SetMetaTable(-2);
            cache = lua.Ref(LuaRegistry.Index);
            lua.LoadString(Bridge, "=ulua");
            foreach (LuaCSFunction f in new LuaCSFunction[] { Gc, Eq, Str, CallDelegate })
            {
                PushRaw(f);
            }
            Call(4, 4);
            plainMeta = lua.Ref(LuaRegistry.Index);
            find = lua.Ref(LuaRegistry.Index);
            lib = lua.Ref(LuaRegistry.Index);
            wrap = lua.Ref(LuaRegistry.Index);
        }

        internal static LuaState Get(IntPtr L, out Lua l)
        {
            l = Lua.FromIntPtr(L);
            return states[l.MainThread.Handle];
        }

        static int Trampoline(IntPtr L)
        {
            Lua l = Lua.FromIntPtr(L);
            try
            {
                int n = states[l.MainThread.Handle].funcs[(int)l.ToInteger(Lua.UpValueIndex(1))](L);
                l.PushBoolean(true);
                l.Insert(-n - 1);
                return n + 1;
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null)
                {
                    e = e.InnerException;
                }
                l.SetTop(0);
                l.PushBoolean(false);
                l.PushString(e is LuaScriptException ? e.Message : e.ToString());
                return 2;
            }
        }

        void PushRaw(LuaCSFunction f)
        {
            funcs.Add(f);
            lua.PushInteger(funcs.Count - 1);
            lua.PushCClosure(trampoline, 1);
        }

        /// <summary>Pushes f as a Lua function (guarded by wrap).</summary>
        internal void PushFunction(LuaCSFunction f)
        {
            lua.RawGetInteger(LuaRegistry.Index, wrap);
            PushRaw(f);
            Call(1, 1);
        }

        /// <summary>Protected call on the main stack; a Lua error becomes a LuaScriptException.</summary>
        internal void Call(int nargs, int nresults)
        {
            if (lua.PCall(nargs, nresults, 0) != LuaStatus.OK)
            {
                string msg = lua.ToString(-1, false) ?? "(error object is a " + lua.TypeName(-1) + " value)";
                lua.Pop(1);
                throw new LuaScriptException(msg);
            }
        }

        internal object[] Results(int top)
        {
            object[] r = new object[lua.GetTop() - top];
            for (int i = 0; i < r.Length; i++)
            {
                r[i] = ToVar(lua, top + 1 + i);
            }
            return r;
        }

        internal void Close()
        {
            lua.Close();
            states.Remove(L);
            L = IntPtr.Zero;
        }

        /// <summary>Pushes a userdata handle of o (the same one while it lives), with its type's metatable.</summary>
        internal void PushObject(Lua l, object o)
        {
            if (o == null)
            {
                l.PushNil();
                return;
            }
            l.RawGetInteger(LuaRegistry.Index, cache);
            if (ids.TryGetValue(o, out int id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            objs[id = ++nextId] = o;
            ids[o] = id;
            Marshal.WriteInt32(l.NewUserData(sizeof(int)), id);
            Type t = o.GetType();
            while (t != null && !metas.ContainsKey(t))
            {
                t = t.BaseType;
            }
            l.RawGetInteger(LuaRegistry.Index, t == null ? plainMeta : metas[t]);
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        /// <summary>The C# object of the bridge's userdata at i, else null.</summary>
        internal object ToObject(Lua l, int i)
        {
            if (l.Type(i) != LuaType.UserData || l.GetMetaField(i, "ulua") == LuaType.Nil)
            {
                return null;
            }
            l.Pop(1);
            return objs.TryGetValue(Marshal.ReadInt32(l.ToUserData(i)), out object o) ? o : null;
        }

        /// <summary>Lua value to C#: nil, bool, double, string, LuaFunction, object; tables give null.</summary>
        internal object ToVar(Lua l, int i)
        {
            switch (l.Type(i))
            {
                case LuaType.Boolean: return l.ToBoolean(i);
                case LuaType.Number: return l.ToNumber(i);
                case LuaType.String: return l.ToString(i, false);
                case LuaType.UserData: return ToObject(l, i);
                case LuaType.Function:
                    l.PushCopy(i);
                    return new LuaFunction(this, l.Ref(LuaRegistry.Index));
                // Tables and threads come out as null here, while ulua hands C# a LuaTable for a
                // table.
                default: return null;
            }
        }

        internal void PushVar(Lua l, object o)
        {
            switch (o)
            {
                case null: l.PushNil(); break;
                case bool b: l.PushBoolean(b); break;
                case string s: l.PushString(s); break;
                case LuaFunction f: f.Push(l); break;
                // These go to Lua as float numbers, so in this Lua 5.4 a float 3 prints as 3.0;
                // ulua's Lua 5.1 has no integer subtype and prints 3.
                case float or double or decimal: l.PushNumber(Convert.ToDouble(o)); break;
                case Enum: PushObject(l, o); break;
                case IConvertible when o.GetType().IsPrimitive: l.PushInteger(Convert.ToInt64(o)); break;
                case UnityEngine.Object u when u == null: l.PushNil(); break;
                default: PushObject(l, o); break;
            }
        }

        /// <summary>A Lua number as the numeric or enum type t (integers truncated, like the wraps' casts).</summary>
        internal static object ChangeType(object v, Type t)
        {
            if (!(v is double d) || !t.IsEnum && !t.IsPrimitive)
            {
                return v;
            }
            if (t.IsEnum)
            {
                return Enum.ToObject(t, (long)d);
            }
            return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? d : Math.Truncate(d), t);
        }

        static int Gc(IntPtr L)
        {
            LuaState s = Get(L, out Lua l);
            int id = Marshal.ReadInt32(l.ToUserData(1));
            if (s.objs.Remove(id, out object o) && s.ids.TryGetValue(o, out int cur) && cur == id)
            {
                s.ids.Remove(o);
            }
            return 0;
        }

        static int Eq(IntPtr L)
        {
            LuaState s = Get(L, out Lua l);
            l.PushBoolean(Equals(s.ToObject(l, 1), s.ToObject(l, 2)));
            return 1;
        }

        static int Str(IntPtr L)
        {
            LuaState s = Get(L, out Lua l);
            l.PushString(s.ToObject(l, 1)?.ToString() ?? "null");
            return 1;
        }

        static int CallDelegate(IntPtr L)
        {
            LuaState s = Get(L, out Lua l);
            if (!(s.ToObject(l, 1) is Delegate d))
            {
                throw new LuaScriptException("attempt to call a " + s.ToObject(l, 1)?.GetType().Name + " value");
            }
            ParameterInfo[] ps = d.GetType().GetMethod("Invoke").GetParameters();
            object[] args = new object[ps.Length];
            for (int i = 0; i < args.Length; i++)
            {
                args[i] = ChangeType(s.ToVar(l, i + 2), ps[i].ParameterType);
            }
            s.PushVar(l, d.DynamicInvoke(args));
            return 1;
        }
    }

    /// <summary>A Lua function held through a registry reference.</summary>
    public class LuaFunction : IDisposable
    {
        readonly LuaState state;
        int reference;

        internal LuaFunction(LuaState state, int reference)
        {
            this.state = state;
            this.reference = reference;
        }

        internal void Push(Lua l)
        {
            if (state.L == IntPtr.Zero || reference == 0)
            {
                throw new ObjectDisposedException("LuaFunction");
            }
            l.RawGetInteger(LuaRegistry.Index, reference);
        }

        public object[] Call(params object[] args)
        {
            Lua l = state.lua;
            int top = l.GetTop();
            try
            {
                Push(l);
                foreach (object a in args)
                {
                    state.PushVar(l, a);
                }
                state.Call(args.Length, -1);
                return state.Results(top);
            }
            finally
            {
                l.SetTop(top);
            }
        }

        /// <summary>Pushes the function for PCall; the caller pushes the arguments.</summary>
        public int BeginPCall()
        {
            int top = state.lua.GetTop();
            Push(state.lua);
            return top;
        }

        public bool PCall(int oldTop, int args)
        {
            try
            {
                state.Call(args, -1);
                return true;
            }
            catch (LuaScriptException e)
            {
                UnityEngine.Debug.LogError(e.Message);
                EndPCall(oldTop);
                return false;
            }
        }

        public void EndPCall(int oldTop)
        {
            state.lua.SetTop(oldTop);
        }

        public void Dispose()
        {
            if (state.L != IntPtr.Zero && reference != 0)
            {
                state.lua.Unref(LuaRegistry.Index, reference);
            }
            reference = 0;
        }
    }
}
