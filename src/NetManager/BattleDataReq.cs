/*
 * Battle requests: both senders register their handler through NetRequest.Request before sending,
 * and every handler passes the answer to NetRequest.Apply.
 */
using System.Collections.Generic;

namespace NetManager
{
    /// <summary>
    /// Requests of the battle handler, connector.battleHandler.*.
    /// </summary>
    public class BattleDataReq
    {
        public static void SendRequestGoldCopiesData(int id)
        {
            // Registers OnResponeGoldCopiesData for the route, then sends {"id": id}.
            NetRequest.Request("connector.battleHandler.goldCopiesData", OnResponeGoldCopiesData, "id", id);
        }

        public static void OnResponeGoldCopiesData(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestNormalFight(int levelId, List<int> soldiers, int extra)
        {
            // The soldiers list goes into the body as a value, next to levelId and extra.
            NetRequest.Request("connector.battleHandler.normalFight", OnResponseNormalFight, "levelId", levelId, "soldiers", soldiers, "extra", extra);
        }

        public static void OnResponseNormalFight(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void OnResponeTribeBossFight(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }
    }
}
