using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.Controllers
{
    /// <summary>
    /// The credentials the client sends with every call to the regional service.
    /// </summary>
    public class UserAccount
    {
        /// <summary>The XML namespace of the credential message headers.</summary>
        public const string HeaderNamespace = "http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service/UserAccount";

        /// <summary>Header name of the subscription id.</summary>
        public const string SubscriptionIdHeader = "SubscriptionId";

        /// <summary>Header name of the user's e-mail address.</summary>
        public const string UserNameHeader = "UserName";

        /// <summary>Header name of the encrypted password.</summary>
        public const string PasswordHeader = "Password";

        /// <summary>Header name of the user role.</summary>
        public const string UserRoleHeader = "UserRole";

        public UserAccount(int subscriptionId, string userName, string encryptedPassword, UserRole userRole)
        {
            SubscriptionId = subscriptionId;
            UserName = userName;
            EncryptedPassword = encryptedPassword;
            UserRole = userRole;
        }

        public int SubscriptionId { get; private set; }

        public string UserName { get; private set; }

        public string EncryptedPassword { get; private set; }

        public UserRole UserRole { get; private set; }
    }
}
