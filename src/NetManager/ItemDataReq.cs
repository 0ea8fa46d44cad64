namespace NetManager
{
    /// <summary>
    /// Requests of the item handler, connector.itemHandler.*.
    /// </summary>
    public class ItemDataReq
    {
        public static void SendRequestSellItem(int itemId, int num)
        {
            NetRequest.Send("connector.itemHandler.sellItem", "itemId", itemId, "num", num);
        }
    }
}
