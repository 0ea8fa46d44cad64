namespace NetManager
{
    /// <summary>
    /// Requests of the lottery handler, connector.lotteryHandler.*.
    /// </summary>
    public class LotteryDataReq
    {
        public static void SendRequestLottery(int id, int disCount)
        {
            NetRequest.Send("connector.lotteryHandler.lottery", "id", id, "disCount", disCount);
        }
    }
}
