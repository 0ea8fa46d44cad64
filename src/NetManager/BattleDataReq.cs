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
            NetRequest.Send("connector.battleHandler.goldCopiesData", "id", id);
        }

        public static void OnResponeGoldCopiesData(NetEventBase ev)
        {
        }

        public static void SendRequestNormalFight(int levelId, List<int> soldiers, int extra)
        {
            NetRequest.Send("connector.battleHandler.normalFight", "levelId", levelId, "soldiers", soldiers, "extra", extra);
        }

        public static void OnResponseNormalFight(NetEventBase ev)
        {
        }

        public static void OnResponeTribeBossFight(NetEventBase ev)
        {
        }
    }
}
