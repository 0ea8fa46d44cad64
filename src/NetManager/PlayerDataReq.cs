namespace NetManager
{
    /// <summary>
    /// Requests of the player handler, connector.playerHandler.*.
    /// </summary>
    public class PlayerDataReq
    {
        public static void SendRequestPlayerNameData(string name)
        {
            NetRequest.Send("connector.playerHandler.playerNameData", "name", name);
        }
    }
}
