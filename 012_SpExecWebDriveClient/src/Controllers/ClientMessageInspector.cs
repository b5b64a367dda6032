using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Dispatcher;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// Puts the user's credentials into the headers of every outgoing message.
    /// </summary>
    public class ClientMessageInspector : IClientMessageInspector
    {
        private readonly UserAccount _userAccount;

        public ClientMessageInspector(UserAccount userAccount)
        {
            _userAccount = userAccount;
        }

        public object BeforeSendRequest(ref Message request, IClientChannel channel)
        {
            Trace.LogEnter("ClientMessageInspector", "BeforeSendRequest", "{0}", request.Headers.Action);
            request.Headers.Add(MessageHeader.CreateHeader(UserAccount.SubscriptionIdHeader, UserAccount.HeaderNamespace, _userAccount.SubscriptionId));
            request.Headers.Add(MessageHeader.CreateHeader(UserAccount.UserNameHeader, UserAccount.HeaderNamespace, _userAccount.UserName));
            request.Headers.Add(MessageHeader.CreateHeader(UserAccount.PasswordHeader, UserAccount.HeaderNamespace, _userAccount.EncryptedPassword));
            request.Headers.Add(MessageHeader.CreateHeader(UserAccount.UserRoleHeader, UserAccount.HeaderNamespace, (int)_userAccount.UserRole));
            return null;
        }

        public void AfterReceiveReply(ref Message reply, object correlationState)
        {
            // Mono's WCF client leaves an ambient transaction on the calling thread when it opens
            // a channel; the local cache's database connections would enlist in it and lock each
            // other out. The client uses no ambient transactions, so none is kept.
            System.Transactions.Transaction.Current = null;
        }
    }
}
