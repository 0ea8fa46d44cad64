namespace NetManager
{
    /// <summary>
    /// Requests of the team handler, connector.teamHandler.*.
    /// </summary>
    public class TeamDataReq
    {
        public static void SendRequestSaveFormation(int mainTeam, int[] teamA, int[] teamB)
        {
            NetRequest.Send("connector.teamHandler.saveFormation", "mainTeam", mainTeam, "teamA", teamA, "teamB", teamB);
        }
    }
}
