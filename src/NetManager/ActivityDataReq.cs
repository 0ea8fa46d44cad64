/*
 * Each Send method registers its response handler for the route through NetRequest.Request and
 * then sends the request. Each handler passes the answer to NetRequest.Apply, which either shows
 * an error code box or merges the body into the player's data.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the activity handler, connector.activityHandler.*.
    /// </summary>
    public static class ActivityDataReq
    {
        public static void SendRequestBuyMCard()
        {
            // With no name, value pairs the request body is an empty JSON object.
            NetRequest.Request("connector.activityHandler.buyMCard", OnResponseBuyMCard);
        }

        public static void OnResponseBuyMCard(NetEventBase ev)
        {
            // An ErrCode other than -1 stops at the error box, and the player's data is left
            // unchanged.
            NetRequest.Apply(ev);
        }

        public static void SendRequestGetMCardData()
        {
            NetRequest.Request("connector.activityHandler.getMCardData", OnResponseGetMCardData);
        }

        public static void OnResponseGetMCardData(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestBuyVIP()
        {
            NetRequest.Request("connector.activityHandler.buyVIP", OnResponseBuyVIP);
        }

        public static void OnResponseBuyVIP(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestGetFundData()
        {
            NetRequest.Request("connector.activityHandler.getFundData", OnResponseGetFundData);
        }

        public static void OnResponseGetFundData(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestBuyFund()
        {
            NetRequest.Request("connector.activityHandler.buyFund", OnResponseBuyFund);
        }

        public static void OnResponseBuyFund(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestGetFundLvReward(int fundId, int level)
        {
            // Pairs become body fields in order, so fundId 3 and level 20 send
            // {"fundId":3,"level":20}.
            NetRequest.Request("connector.activityHandler.getFundLvReward", OnResponseGetFundLvReward, "fundId", fundId, "level", level);
        }

        public static void OnResponseGetFundLvReward(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }

        public static void SendRequestGetActivityData()
        {
            // As in every sender here, the listener is registered before the send, so it is
            // already in place when the answer comes back.
            NetRequest.Request("connector.activityHandler.getActivityData", OnResponseGetActivityData);
        }

        public static void OnResponseGetActivityData(NetEventBase ev)
        {
            NetRequest.Apply(ev);
        }
    }
}
