/*
 * Declares the broker's WCF service contract, a client proxy for it and the empty fault types it
 * can return. Each proxy method forwards its arguments unchanged to the channel that ClientBase
 * builds from the binding and address given to the constructor, and returns the reply as it is. A
 * fault declared on an operation reaches the caller as a FaultException<T> of the listed type;
 * other failures surface as ordinary communication exceptions. ConfigurationName lets a
 * configuration entry named Broker.ISELiveBroker refer to this contract.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using System.ServiceModel.Channels;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.Broker
{
    /// <summary>
    /// The broker: finds the regional service of a subscription and the subscriptions of a user.
    /// </summary>
    [ServiceContract(Namespace = ServiceNamespaces.Contract, ConfigurationName = "Broker.ISELiveBroker")]
    public interface ISELiveBroker
    {
        [OperationContract]
        [FaultContract(typeof(NoSuitableServiceFoundFault))]
        [FaultContract(typeof(RegionalServiceUnreachableFault))]
        string GetServiceUrl(int subscriptionId, string clientVersion);

        /// <summary>
        /// Of the four operations, only this one takes the user's e-mail and password as arguments,
        /// and only it can fail with AuthenticationFault or
        /// UserDoesNotExistOrPasswordIsInvalidFault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(AuthenticationFault))]
        [FaultContract(typeof(RegionalServiceUnreachableFault))]
        [FaultContract(typeof(UserDoesNotExistOrPasswordIsInvalidFault))]
        SubscriptionListContext GetAssociatedSubscriptionList(string email, string password, int role, string clientVersion);

        /// <summary>
        /// Both activation lookups find the subscription through the activation id; this one also
        /// takes the subscription id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(NoSuitableServiceFoundFault))]
        [FaultContract(typeof(RegionalServiceUnreachableFault))]
        PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role, string clientVersion);

        /// <summary>
        /// Used when only the activation id is known.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(NoSuitableServiceFoundFault))]
        [FaultContract(typeof(RegionalServiceUnreachableFault))]
        PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(Guid activationId, int role, string clientVersion);
    }

    /// <summary>
    /// The WCF client of <see cref="ISELiveBroker"/>.
    /// </summary>
    public class SELiveBrokerClient : ClientBase<ISELiveBroker>, ISELiveBroker
    {
        /// <summary>
        /// The endpoint comes only from these arguments, so no configuration file entry is needed.
        /// </summary>
        public SELiveBrokerClient(Binding binding, EndpointAddress remoteAddress)
            : base(binding, remoteAddress)
        {
        }

        public string GetServiceUrl(int subscriptionId, string clientVersion)
        {
            // Channel is created on first access; the call blocks until the reply or a fault
            // arrives.
            return Channel.GetServiceUrl(subscriptionId, clientVersion);
        }

        public SubscriptionListContext GetAssociatedSubscriptionList(string email, string password, int role, string clientVersion)
        {
            return Channel.GetAssociatedSubscriptionList(email, password, role, clientVersion);
        }

        public PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role, string clientVersion)
        {
            return Channel.GetSubscriptionForActivation(subscriptionId, activationId, role, clientVersion);
        }

        public PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(Guid activationId, int role, string clientVersion)
        {
            return Channel.GetSubscriptionForActivationWithoutSubscriptionId(activationId, role, clientVersion);
        }
    }

    /// <summary>No regional service serves this subscription and client version.</summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class NoSuitableServiceFoundFault
    {
    }

    /// <summary>The broker could not reach the regional service.</summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class RegionalServiceUnreachableFault
    {
    }

    /// <summary>The broker refused the credentials.</summary>
    [DataContract(Namespace = ServiceNamespaces.Broker)]
    public class AuthenticationFault
    {
    }
}
