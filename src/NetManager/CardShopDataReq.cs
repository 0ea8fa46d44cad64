/*
 * Card shop requests sent with NetRequest.Send, which registers no listener, so any answer is
 * handled by listeners set up outside this class.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the cardShop handler, connector.cardShopHandler.*.
    /// </summary>
    public class CardShopDataReq
    {
        public static void SendRequestCardShop(int value)
        {
            // Both shop requests carry one number under the key "value"; the two buys carry
            // "goodId".
            NetRequest.Send("connector.cardShopHandler.cardShop", "value", value);
        }

        public static void SendRequestReviewCardShop(int value)
        {
            NetRequest.Send("connector.cardShopHandler.reviewCardShop", "value", value);
        }

        public static void SendRequestCardBuy(int goodId)
        {
            NetRequest.Send("connector.cardShopHandler.cardBuy", "goodId", goodId);
        }

        public static void SendRequestReviewCardBuy(int goodId)
        {
            NetRequest.Send("connector.cardShopHandler.reviewCardBuy", "goodId", goodId);
        }
    }
}
