namespace NetManager
{
    /// <summary>
    /// Takes the seven-day login reward of a day.
    /// </summary>
    public class DaysRewardDataReq
    {
        public static void SendGetReward(int day)
        {
            NetRequest.Send("connector.activityHandler.getLoginReward", "day", day);
        }
    }
}
