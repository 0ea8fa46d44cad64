// Stands in for ulua's LuaInterface: LuaScriptMgr (the game's Lua manager and the helpers its generated wraps
// call), LuaMethod and LuaField, over KeraLua (real Lua 5.4). Global namespace, as in ulua.
using System;
using KeraLua;
using LuaInterface;
using LuaFunction = LuaInterface.LuaFunction;

public class LuaMethod
{
    internal readonly string name;
    internal readonly LuaCSFunction func;

    public LuaMethod(string name, LuaCSFunction func)
    {
        this.name = name;
        this.func = func;
    }
}

/// <summary>A field or property: the getter sees (object or class table, key), the setter also the value.</summary>
public class LuaField
{
    internal readonly string name;
    internal readonly LuaCSFunction getter, setter;

    public LuaField(string name, LuaCSFunction getter, LuaCSFunction setter)
    {
        this.name = name;
        this.getter = getter;
        this.setter = setter;
    }
}

public class LuaScriptMgr
{
    public LuaState lua = new LuaState();

    public void Start()
    {
        Lua l = lua.lua;
        l.GetGlobal("package");
        l.PushString(UnityEngine.Application.dataPath + "/lua/?.lua");
        l.SetField(-2, "path");
        l.Pop(1);
    }

    public object[] DoFile(string fileName)
    {
        Lua l = lua.lua;
        int top = l.GetTop();
        try
        {
            if (l.LoadFile(UnityEngine.Application.dataPath + "/lua/" + fileName + ".lua") != LuaStatus.OK)
            {
                throw new LuaScriptException(l.ToString(-1, false));
            }
            lua.Call(0, -1);
            return lua.Results(top);
        }
        finally
        {
            l.SetTop(top);
        }
    }

    /// <summary>The function under a global name, dotted names going through tables ("Module.Func"), or null.</summary>
    public LuaFunction GetLuaFunction(string name)
    {
        // Each call looks the name up again, and the caller owns the LuaFunction it returns;
        // CallLuaFunction and CallGlobal dispose of theirs after one call. ulua's LuaScriptMgr
        // instead caches the functions it finds, by name.
        Lua l = lua.lua;
        int top = l.GetTop();
        try
        {
            l.RawGetInteger(LuaRegistry.Index, lua.find);
            l.PushString(name);
            lua.Call(1, 1);
            return l.IsFunction(-1) ? (LuaFunction)lua.ToVar(l, -1) : null;
        }
        finally
        {
            l.SetTop(top);
        }
    }

    /// <summary>Calls a global Lua function by name; null when there is none.</summary>
    public object[] CallLuaFunction(string name, params object[] args)
    {
        using (LuaFunction f = GetLuaFunction(name))
        {
            return f?.Call(args);
        }
    }

    void CallGlobal(string name)
    {
        using (LuaFunction f = GetLuaFunction(name))
        {
            f?.Call(UnityEngine.Time.deltaTime);
        }
    }

    public void Update()
    {
        CallGlobal("Update");
    }

    public void LateUpate()
    {
        CallGlobal("LateUpdate");
    }

    public void FixedUpdate()
    {
        CallGlobal("FixedUpdate");
    }

    public void Destroy()
    {
        lua.Close();
    }

    /// <summary>A library of static functions: nested global tables for "A.B".</summary>
    public static void RegisterLib(IntPtr L, string libName, LuaMethod[] regs)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        int top = l.GetTop();
        PushLib(s, l, libName, regs);
        l.SetTop(top);
    }

    /// <summary>A class: methods are raw functions of its table; fields go through the table's metatable, and
    /// objects of type t pushed later get a metatable giving the methods and fields.</summary>
    public static void RegisterLib(IntPtr L, string libName, Type t, LuaMethod[] regs, LuaField[] fields, Type baseType)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        int top = l.GetTop();
        l.RawGetInteger(LuaRegistry.Index, s.lib);
        PushLib(s, l, libName, regs);
        l.NewTable();
        l.NewTable();
        foreach (LuaField f in fields)
        {
            s.PushFunction(f.getter);
            l.SetField(-3, f.name);
            if (f.setter != null)
            {
                s.PushFunction(f.setter);
                l.SetField(-2, f.name);
            }
        }
        s.Call(3, 1);
        s.metas[t] = l.Ref(LuaRegistry.Index);
        l.SetTop(top);
    }

    static void PushLib(LuaState s, Lua l, string libName, LuaMethod[] regs)
    {
        l.PushGlobalTable();
        foreach (string part in libName.Split('.'))
        {
            l.PushString(part);
            if (l.RawGet(-2) != LuaType.Table)
            {
                l.Pop(1);
                l.NewTable();
                l.PushString(part);
                l.PushCopy(-2);
                l.RawSet(-4);
            }
            l.Remove(-2);
        }
        foreach (LuaMethod m in regs)
        {
            l.PushString(m.name);
            s.PushFunction(m.func);
            l.RawSet(-3);
        }
    }

    static LuaScriptException BadArg(Lua l, int pos, string expected)
    {
        return new LuaScriptException("bad argument #" + pos + " (" + expected + " expected, got " + l.TypeName(pos) + ")");
    }

    public static void CheckArgsCount(IntPtr L, int count)
    {
        int n = Lua.FromIntPtr(L).GetTop();
        if (n != count)
        {
            throw new LuaScriptException("wrong number of arguments: " + n + " given, " + count + " expected");
        }
    }

    /// <summary>Whether the value at pos fits t: string, a number type, bool, object (anything) or a C# type.</summary>
    static bool Fits(LuaState s, Lua l, int pos, Type t)
    {
        LuaType lt = l.Type(pos);
        if (t == typeof(object)) return lt != LuaType.None;
        if (t == typeof(string)) return lt == LuaType.String;
        if (t == typeof(bool)) return lt == LuaType.Boolean;
        if (t.IsPrimitive) return lt == LuaType.Number;
        return lt == LuaType.Nil && !t.IsValueType || t.IsInstanceOfType(s.ToObject(l, pos));
    }

    public static bool CheckTypes(IntPtr L, int begin, Type type0)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        return Fits(s, l, begin, type0);
    }

    public static bool CheckParamsType(IntPtr L, Type t, int begin, int count)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        for (int i = begin; i < begin + count; i++)
        {
            if (!Fits(s, l, i, t)) return false;
        }
        return true;
    }

    public static object[] GetParamsObject(IntPtr L, int stackPos, int count)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        object[] r = new object[Math.Max(count, 0)];
        for (int i = 0; i < r.Length; i++)
        {
            r[i] = s.ToVar(l, stackPos + i);
        }
        return r;
    }

    public static double GetNumber(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        if (!l.IsNumber(stackPos)) throw BadArg(l, stackPos, "number");
        return l.ToNumber(stackPos);
    }

    public static bool GetBoolean(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        if (!l.IsBoolean(stackPos)) throw BadArg(l, stackPos, "boolean");
        return l.ToBoolean(stackPos);
    }

    /// <summary>A string or number as text; nil gives null.</summary>
    public static string GetString(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        if (l.IsNoneOrNil(stackPos)) return null;
        if (!l.IsStringOrNumber(stackPos)) throw BadArg(l, stackPos, "string");
        return l.ToString(stackPos, false);
    }

    public static string GetLuaString(IntPtr L, int stackPos)
    {
        return GetString(L, stackPos);
    }

    public static LuaStringBuffer GetStringBuffer(IntPtr L, int stackPos)
    {
        Lua l = Lua.FromIntPtr(L);
        if (l.Type(stackPos) != LuaType.String) throw BadArg(l, stackPos, "string");
        return new LuaStringBuffer(l.ToBuffer(stackPos, false));
    }

    /// <summary>The C# object of a userdata; a table, nil or any other value gives null.</summary>
    public static object GetLuaObject(IntPtr L, int stackPos)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        return s.ToObject(l, stackPos);
    }

    /// <summary>The value at stackPos as type (nil gives null, a number an enum value); other types are an error.</summary>
    public static object GetNetObject(IntPtr L, int stackPos, Type type)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        if (l.IsNoneOrNil(stackPos)) return null;
        object o = LuaState.ChangeType(l.IsFunction(stackPos) ? null : s.ToVar(l, stackPos), type);
        if (!type.IsInstanceOfType(o)) throw BadArg(l, stackPos, type.Name);
        return o;
    }

    public static object GetNetObjectSelf(IntPtr L, int stackPos, string type)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        return s.ToObject(l, stackPos) ?? throw BadArg(l, stackPos, type + " object (call it with ':')");
    }

    /// <summary>As GetNetObject; a destroyed engine object gives null.</summary>
    public static object GetUnityObject(IntPtr L, int stackPos, Type type)
    {
        object o = GetNetObject(L, stackPos, type);
        return o is UnityEngine.Object u && u == null ? null : o;
    }

    public static LuaFunction GetLuaFunction(IntPtr L, int stackPos)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        if (l.IsNoneOrNil(stackPos)) return null;
        if (!l.IsFunction(stackPos)) throw BadArg(l, stackPos, "function");
        return (LuaFunction)s.ToVar(l, stackPos);
    }

    static T[] GetArray<T>(IntPtr L, int stackPos, Func<T> read)
    {
        Lua l = Lua.FromIntPtr(L);
        if (!l.IsTable(stackPos)) throw BadArg(l, stackPos, "table");
        T[] r = new T[l.RawLen(stackPos)];
        for (int i = 0; i < r.Length; i++)
        {
            l.RawGetInteger(stackPos, i + 1);
            r[i] = read();
            l.Pop(1);
        }
        return r;
    }

    public static string[] GetArrayString(IntPtr L, int stackPos)
    {
        return GetArray(L, stackPos, () => GetString(L, -1));
    }

    public static T[] GetArrayNumber<T>(IntPtr L, int stackPos)
    {
        return GetArray(L, stackPos, () => (T)LuaState.ChangeType(GetNumber(L, -1), typeof(T)));
    }

    public static void PushObject(IntPtr L, object o)
    {
        LuaState s = LuaState.Get(L, out Lua l);
        s.PushObject(l, o);
    }

    public static void Push(IntPtr L, Type o)
    {
        PushObject(L, o);
    }

    public static void Push(IntPtr L, string str)
    {
        Lua.FromIntPtr(L).PushString(str);
    }

    public static void Push(IntPtr L, int n)
    {
        // Over Lua 5.4 this pushes a value of the integer subtype, so math.type gives "integer"
        // for it. ulua runs on a Lua 5.1-based core that has no integer subtype.
        Lua.FromIntPtr(L).PushInteger(n);
    }

    public static void Push(IntPtr L, float n)
    {
        Lua.FromIntPtr(L).PushNumber(n);
    }

    public static void Push(IntPtr L, double n)
    {
        Lua.FromIntPtr(L).PushNumber(n);
    }

    public static void Push(IntPtr L, bool b)
    {
        Lua.FromIntPtr(L).PushBoolean(b);
    }

    /// <summary>An enum value as an object: tostring gives its name, == compares values.</summary>
    public static void Push(IntPtr L, Enum e)
    {
        PushObject(L, e);
    }

    /// <summary>A delegate as an object that Lua can call.</summary>
    public static void Push(IntPtr L, Delegate o)
    {
        PushObject(L, o);
    }

    public static void Push(IntPtr L, UnityEngine.Object obj)
    {
        PushObject(L, obj == null ? null : obj);
    }
}
