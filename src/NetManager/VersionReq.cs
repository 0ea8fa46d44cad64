namespace NetManager
{
    /// <summary>
    /// Asks for the data versions (new activities, tasks, mails); "WithScene" when a scene is left.
    /// </summary>
    public class VersionReq
    {
        public static void SendRequestVersion()
        {
            NetRequest.Send("connector.versionHandler.version");
        }

        public static void SendRequestVersionWithScene()
        {
            NetRequest.Send("connector.versionHandler.version", "scene", 1);
        }
    }
}
