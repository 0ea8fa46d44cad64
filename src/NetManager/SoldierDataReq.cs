/*
 * Soldier requests: both send the id under the key "soldierId" through NetRequest.Send, so
 * soldierId 42 gives {"soldierId":42}.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the soldier handler, connector.soldierHandler.*.
    /// </summary>
    public class SoldierDataReq
    {
        public static void SendRequestSellSoldier(int soldierId)
        {
            NetRequest.Send("connector.soldierHandler.sellSoldier", "soldierId", soldierId);
        }

        public static void SendRequestUpdateLockState(int soldierId)
        {
            // The body holds only the id, with no lock value.
            NetRequest.Send("connector.soldierHandler.updateLockState", "soldierId", soldierId);
        }
    }
}
