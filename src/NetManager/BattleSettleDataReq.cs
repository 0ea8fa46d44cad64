using System.Collections.Generic;

namespace NetManager
{
    /// <summary>
    /// Requests of the battleSettle handler, connector.battleSettleHandler.*.
    /// </summary>
    public class BattleSettleDataReq
    {
        /// <summary>
        /// The end of the fight begun: the copy and the stars won (0 for a loss), then the fight's figures.
        /// </summary>
        public static void SendRequestBattleSettle(int copiesId, int star, int a2, int a3, List<int> a4, List<int> a5, int a6, int a7, int a8, int a9, int a10, int a11)
        {
            NetRequest.Request("connector.battleSettleHandler.battleSettle", OnResponseBattleSettle, "args", new object[] { copiesId, star, a2, a3, a4, a5, a6, a7, a8, a9, a10, a11 });
        }

        public static void OnResponseBattleSettle(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }
    }
}
