// Stands in for the cloud drive's broker (ISELiveBroker) and the regional activation service
// (SELiveActivation). Subscription look-ups by e-mail and password work; activation by an
// activation id always refuses, as a licence check stand-in must.
using System;
using System.Linq;
using System.ServiceModel;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SELiveServer
{
    /// <summary>
    /// The broker: the regional service address of a subscription and a user's subscriptions.
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, IncludeExceptionDetailInFaults = true)]
    public class SELiveBrokerStandIn : ISELiveBroker, SELiveActivation
    {
        private readonly ServerState _state;

        public SELiveBrokerStandIn(ServerState state)
        {
            _state = state;
        }

        public string GetServiceUrl(int subscriptionId, string clientVersion)
        {
            lock (_state.SyncRoot)
            {
                if (_state.FindSubscription(subscriptionId) == null)
                {
                    throw new FaultException<NoSuitableServiceFoundFault>(new NoSuitableServiceFoundFault(), "No regional service serves this subscription.");
                }
                return _state.RegionalServiceUrl;
            }
        }

        public SubscriptionListContext GetAssociatedSubscriptionList(string email, string password, int role, string clientVersion)
        {
            return GetAssociatedSubscriptionList(email, password, role);
        }

        public SubscriptionListContext GetAssociatedSubscriptionList(string userName, string password, int role)
        {
            lock (_state.SyncRoot)
            {
                var subscriptions = _state.Subscriptions
                    .Where(s => !s.IsCanceled && s.Users.Any(u => string.Equals(u.Email, userName, StringComparison.OrdinalIgnoreCase) && u.Password == password))
                    .Select(s => new SubscriptionContext { SubscriptionId = s.Id, SubscriptionName = s.Name, IsSuspended = s.IsSuspended, RegionalServiceBaseUrl = _state.RegionalServiceUrl })
                    .ToArray();
                if (subscriptions.Length == 0)
                {
                    throw new FaultException<UserDoesNotExistOrPasswordIsInvalidFault>(new UserDoesNotExistOrPasswordIsInvalidFault(), "The user does not exist or the password is invalid.");
                }
                return new SubscriptionListContext { AssociatedSubscriptions = subscriptions };
            }
        }

        public PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role, string clientVersion)
        {
            throw RefuseActivation();
        }

        public PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(Guid activationId, int role, string clientVersion)
        {
            throw RefuseActivation();
        }

        public PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(Guid activationId, int role)
        {
            throw RefuseActivation();
        }

        public PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role)
        {
            throw RefuseActivation();
        }

        public PostActivationDetailsContext Activate(int subscriptionId, Guid activationId, string password)
        {
            throw RefuseActivation();
        }

        public LoginUserListContext GetAssociatedLoginUserList(string userName, string password)
        {
            lock (_state.SyncRoot)
            {
                bool known = _state.Subscriptions.Any(s => s.Users.Any(u => string.Equals(u.Email, userName, StringComparison.OrdinalIgnoreCase) && u.Password == password));
                if (!known)
                {
                    throw new FaultException<UserDoesNotExistOrPasswordIsInvalidFault>(new UserDoesNotExistOrPasswordIsInvalidFault(), "The user does not exist or the password is invalid.");
                }
                return new LoginUserListContext { LoginUsers = new[] { userName } };
            }
        }

        private static Exception RefuseActivation()
        {
            return new FaultException<NoSuitableServiceFoundFault>(new NoSuitableServiceFoundFault(), "Activation is refused by this stand-in.");
        }
    }
}
