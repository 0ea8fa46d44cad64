namespace LuaFramework
{
    /// <summary>
    /// A timer driven from outside: TimerUpdate on each tick, TimerDestory when it ends.
    /// </summary>
    public interface ITimerBehaviour
    {
        void TimerUpdate();
        void TimerDestory();
    }
}
