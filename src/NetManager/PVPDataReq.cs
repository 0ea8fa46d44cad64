/*
 * PvP requests sent through NetRequest.Send with no listener registered here; only pvpShop and
 * pvpBuy carry a body field.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the pvp handler, connector.pvpHandler.*.
    /// </summary>
    public class PVPDataReq
    {
        public static void SendRequestAncientFight()
        {
            NetRequest.Send("connector.pvpHandler.ancientFight");
        }

        public static void SendRequestPvpShop(int refresh)
        {
            // refresh is sent as the number given, for example {"refresh":1}.
            NetRequest.Send("connector.pvpHandler.pvpShop", "refresh", refresh);
        }

        public static void SendRequestPvpBuy(int goodId)
        {
            NetRequest.Send("connector.pvpHandler.pvpBuy", "goodId", goodId);
        }
    }
}
