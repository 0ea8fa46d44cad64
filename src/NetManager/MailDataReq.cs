/*
 * Mail requests sent through NetRequest.Send with no listener; the two list-wide calls send an
 * empty body, and receiveMail sends one mailId.
 */
namespace NetManager
{
    /// <summary>
    /// Requests of the mail handler, connector.mailHandler.*.
    /// </summary>
    public class MailDataReq
    {
        public static void SendRequestGetMailData()
        {
            NetRequest.Send("connector.mailHandler.getMailData");
        }

        public static void SendRequestReceiveMail(int mailId)
        {
            // A mailId of 5 gives the body {"mailId":5}.
            NetRequest.Send("connector.mailHandler.receiveMail", "mailId", mailId);
        }

        public static void SendRequestReceiveAllMail()
        {
            NetRequest.Send("connector.mailHandler.receiveAllMail");
        }
    }
}
