namespace NetManager
{
    /// <summary>
    /// Requests of the activity handler, connector.activityHandler.*.
    /// </summary>
    public static class ActivityDataReq
    {
        public static void SendRequestBuyMCard()
        {
            NetRequest.Send("connector.activityHandler.buyMCard");
        }

        public static void OnResponseBuyMCard(NetEventBase ev)
        {
        }

        public static void SendRequestGetMCardData()
        {
            NetRequest.Send("connector.activityHandler.getMCardData");
        }

        public static void OnResponseGetMCardData(NetEventBase ev)
        {
        }

        public static void SendRequestBuyVIP()
        {
            NetRequest.Send("connector.activityHandler.buyVIP");
        }

        public static void OnResponseBuyVIP(NetEventBase ev)
        {
        }

        public static void SendRequestGetFundData()
        {
            NetRequest.Send("connector.activityHandler.getFundData");
        }

        public static void OnResponseGetFundData(NetEventBase ev)
        {
        }

        public static void SendRequestBuyFund()
        {
            NetRequest.Send("connector.activityHandler.buyFund");
        }

        public static void OnResponseBuyFund(NetEventBase ev)
        {
        }

        public static void SendRequestGetFundLvReward(int fundId, int level)
        {
            NetRequest.Send("connector.activityHandler.getFundLvReward", "fundId", fundId, "level", level);
        }

        public static void OnResponseGetFundLvReward(NetEventBase ev)
        {
        }

        public static void SendRequestGetActivityData()
        {
            NetRequest.Send("connector.activityHandler.getActivityData");
        }

        public static void OnResponseGetActivityData(NetEventBase ev)
        {
        }
    }
}
