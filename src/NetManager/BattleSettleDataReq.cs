using System.Collections.Generic;

namespace NetManager
{
    /// <summary>
    /// Requests of the battleSettle handler, connector.battleSettleHandler.*.
    /// </summary>
    public class BattleSettleDataReq
    {
        public static void SendRequestBattleSettle(int a0, int a1, int a2, int a3, List<int> a4, List<int> a5, int a6, int a7, int a8, int a9, int a10, int a11)
        {
            NetRequest.Send("connector.battleSettleHandler.battleSettle", "args", new object[] { a0, a1, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11 });
        }

        public static void OnResponseBattleSettle(NetEventBase ev)
        {
        }
    }
}
