/*
 * Forwards controller creation and other calls by name to the Lua-side CtrlManager, returning its
 * results.
 */
using LuaInterface;

namespace LuaFramework.Manager
{
public class ControlManager : LuaFramework.View
{
    public void OnInit() 
	{

    }

    public void CreateCtrl(params object[] args) 
	{
        CallMethod("CreateCtrl", args);
    }

    public object[] CallMethod(string func, params object[] args) 
	{
        return Util.CallMethod("CtrlManager", func, args);
    }
}
}
