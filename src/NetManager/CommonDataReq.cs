namespace NetManager
{
    /// <summary>
    /// Requests of the common handler, connector.commonHandler.*.
    /// </summary>
    public class CommonDataReq
    {
        public static void SendRequestGetFriendInfoData()
        {
            NetRequest.Send("connector.commonHandler.getFriendInfoData");
        }
    }
}
