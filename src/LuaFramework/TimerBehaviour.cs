/*
 * Wraps a Lua function as a timer callback. Create stores the function, TimerUpdate calls it while
 * it is set, and TimerDestory disposes it and clears the reference.
 */
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    public class TimerBehaviour : ITimerBehaviour
    {
        public LuaFunction luaFunc;         //更新进度条定时器

        /// <summary>
        ///创建一个定时器刷新进度条
        /// </summary>
        /// <param name="luaFunc">刷新进度条的方法</param>
        /// <returns></returns>
        public static TimerBehaviour Create(LuaFunction luaFunc)
        {
            TimerBehaviour lb = new TimerBehaviour();
            if (lb != null)
            {
                lb.luaFunc = luaFunc;
                return lb;
            }
            return null;
        }

        /// <summary>
        /// 调用lua脚本的刷新进度条方法
        /// </summary>
        public void TimerUpdate()
        {
            if (luaFunc != null)
            {
                luaFunc.Call();
            }  
        }

        /// <summary>
        /// 销毁Luafunction对象
        /// </summary>
        public void TimerDestory()
        {
            if (luaFunc != null)
            {
                // Clearing the field after Dispose makes later TimerUpdate and repeated
                // TimerDestory calls do nothing.
                luaFunc.Dispose();
                luaFunc = null;
            }  
        }
    }
}
