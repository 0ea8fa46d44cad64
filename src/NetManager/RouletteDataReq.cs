/*
 * Roulette requests: both send an empty body through NetRequest.Send and register no listener for
 * their answers.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the roulette handler, connector.rouletteHandler.*.
    /// </summary>
    public class RouletteDataReq
    {
        public static void SendRequestGetRoulette()
        {
            NetRequest.Send("connector.rouletteHandler.getRoulette");
        }

        public static void SendRequestTurnOneRoulette()
        {
            NetRequest.Send("connector.rouletteHandler.turnOneRoulette");
        }
    }
}
