using System;
using System.Reflection;

/// <summary>
/// Binds a C# type to Lua by name: calls Register of the generated class named after it plus "Wrap", if the
/// game has one.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L, string type)
	{
		MethodInfo register = typeof(LuaBinder).Assembly.GetType(type + "Wrap")?.GetMethod("Register", BindingFlags.Public | BindingFlags.Static);
		if (register != null)
		{
			register.Invoke(null, new object[] { L });
		}
	}
}
