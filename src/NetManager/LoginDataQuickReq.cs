namespace NetManager
{
    /// <summary>
    /// Login: the account login at the login gate, then the quick login at the game server with the
    /// guid the gate gave.
    /// </summary>
    public class LoginDataQuickReq
    {
        public static void LoginConnect(string version, string deviceId, int platform, string accountName, string password)
        {
            NetRequest.Send("login.loginHandler.entry", "version", version, "deviceId", deviceId, "platform", platform,
                "accountName", accountName, "password", password);
        }

        public static void SendRequestQucikLogin(string guid)
        {
            NetRequest.Send("connector.entryHandler.entry", "guid", guid);
        }
    }
}
