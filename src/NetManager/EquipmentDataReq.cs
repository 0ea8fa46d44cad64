/*
 * Equipment requests, declared outside any namespace, that reach NetRequest through the using
 * directive. Each one builds its body from name, value pairs and sends it with no response
 * listener.
 */
using NetManager;

/// <summary>
/// Requests of the equipment handler, connector.equipmentHandler.*.
/// </summary>
public class EquipmentDataReq
{
    public static void SendRequestPutOnEquipment(int soldierId, int equipmentId)
    {
        // Keys are written as given, so soldierId 7 and equipmentId 12 send
        // {"soldierId":7,"equipmentId":12}.
        NetRequest.Send("connector.equipmentHandler.putOnEquipment", "soldierId", soldierId, "equipmentId", equipmentId);
    }

    public static void SendRequestPutOffEquipment(int soldierId, int equipmentId)
    {
        NetRequest.Send("connector.equipmentHandler.putOffEquipment", "soldierId", soldierId, "equipmentId", equipmentId);
    }

    public static void SendRequestUpgradeEquipment(int equipmentId)
    {
        NetRequest.Send("connector.equipmentHandler.upgradeEquipment", "equipmentId", equipmentId);
    }

    public static void SendRequestTransferEquipment(int equipmentId, int equipmentTargetId)
    {
        NetRequest.Send("connector.equipmentHandler.transferEquipment", "equipmentId", equipmentId, "equipmentTargetId", equipmentTargetId);
    }
}
