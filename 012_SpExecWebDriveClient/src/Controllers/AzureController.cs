/*
 * Creates and holds the WCF clients for the SpeechExec Live services and builds Azure blob
 * references for file transfers. A static constructor reads the broker address and the blob
 * address format from the current user's registry and falls back to built-in defaults. The
 * instance constructor builds a broker client. For a positive subscription id it then asks the
 * broker for the regional service URL and creates the service and activation clients for that URL.
 * _regionalServiceBinding is shared state: each reinitialization replaces it, and the Get...Client
 * methods reuse whatever it holds at that moment.
 */
using System;
using System.IO;
using System.ServiceModel;
using System.ServiceModel.Description;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SELive.Service.Logic.Controllers;
using SELive.Service.Web.Common.Storage;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.WebDriveServer;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;

namespace SpExec.WebDrive.Client.Controllers
{
    public class AzureController
    {
        #region Constructor

        /// <summary>
        /// Chains with subscription id 0, so no regional lookup runs. It then creates both service
        /// clients with the broker binding, which _regionalServiceBinding still holds at this
        /// point, and passes an empty address argument.
        /// </summary>
        protected AzureController()
            : this(null, null, default(int))
        {
            SELiveServiceClient = ObjectFactory.GetInstance<SELiveService, SELiveServiceClient>(false,
                _regionalServiceBinding, string.Empty);

            SELiveActivationClient =
                ObjectFactory.GetInstance<SELiveActivation, SELiveActivationClient>(false, _regionalServiceBinding, string.Empty);
        }

        /// <summary>
        /// Binding and endpoint come from the static BrokerServerAddress, so the broker endpoint
        /// ends in SELiveBroker.svc/SELiveBrokerServiceAddress. A null broker client from
        /// ObjectFactory throws at once. Only a subscription id above 0 starts the regional lookup.
        /// Otherwise, in this constructor, the service and activation properties stay null and
        /// IsSELiveServiceClientInitialized stays false.
        /// </summary>
        public AzureController(WebDriveProxySettings proxySettings, IEndpointBehavior regionalServiceEndpointBehavior, int subscriptionId)
        {
            Trace.LogEnter(GetType().Name, "AzureController");

            _proxySettings = proxySettings;

            var configuration = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>(false);
            WSHttpBinding seLiveBrokerBinding = configuration.CreateBinding(BrokerServerAddress, _proxySettings);
            _regionalServiceBinding = seLiveBrokerBinding;

            var brokerEndpointAddress = new EndpointAddress(string.Format("{0}/{1}",
                BrokerServerAddress, BrokerServiceAddress));

            _seLiveBrokerClient = ObjectFactory.GetInstance<ISELiveBroker, SELiveBrokerClient>(false, seLiveBrokerBinding, brokerEndpointAddress);

            if (_seLiveBrokerClient == null)
            {
                throw new SELiveServiceClientInitializationFailedException(subscriptionId, ClientVersion, "Couldn't create SELiveBrokerClient object", Resources.ErrorCouldNotConnectToSELiveServer);
            }

            if (subscriptionId > default(int))
            {
                ReinitializeSELiveServiceClients(subscriptionId, regionalServiceEndpointBehavior);
            }
        }

        /// <summary>
        /// Runs once, before the class is first used. Registry read errors are only logged. A
        /// missing key, a missing value, a non-string value or an empty string each fall back to
        /// the defaults below.
        /// </summary>
        static AzureController()
        {
            try
            {
                using(RegistryKey rk = Registry.CurrentUser.OpenSubKey(WEBDRIVE_URL_REGKEY))
                {
                    if (rk != null)
                    {
                        BrokerServerAddress = rk.GetValue("SpeechDriveBrokerURL", string.Empty) as string;
                        BlobServerAddressFormat = rk.GetValue("SpeechDriveBlobURLFormat", string.Empty) as string;
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogError("Error when reading SELive server address from Registry!", ex);
            }

            if (string.IsNullOrEmpty(BrokerServerAddress))
                BrokerServerAddress = "https://service-broker.example";

            // Path.Combine inserts a backslash when the stored address does not end in a
            // separator, and Replace turns every backslash into a slash, so the result ends in
            // /SELiveBroker.svc.
            BrokerServerAddress = Path.Combine(BrokerServerAddress, BrokerServiceContractName).Replace('\\', '/');

            // The blob address of a storage account; {0} is the account name.
            if (string.IsNullOrEmpty(BlobServerAddressFormat))
                BlobServerAddressFormat = "https://{0}.blob.core.windows.net";
        }

        #endregion

        #region Private Constants

        /// <summary>
        /// Path segments appended after a .svc name to form endpoint addresses; the next ones serve
        /// the regional service and the activation service.
        /// </summary>
        private const string BrokerServiceAddress = "SELiveBrokerServiceAddress";
        private const string BrokerServiceContractName = "SELiveBroker.svc";

        private const string SELiveServiceAddress = "SELiveServiceAddress";
        private const string SELiveActivationServiceAddress = "SELiveActivationAddress";

        private const string SELiveServiceContractName = "WebDriveServer.svc";

        /// <summary>
        /// Key under HKEY_CURRENT_USER that the static constructor reads.
        /// </summary>
        public const string WEBDRIVE_URL_REGKEY = @"SOFTWARE\Zentevik Speech\SpeechExec\SpeechDrive";

        #endregion

        #region Fields

        private ISELiveBroker _seLiveBrokerClient;

        /// <summary>
        /// Binding for every regional client. It starts as the broker binding, and each
        /// reinitialization replaces it with a binding built for the regional address.
        /// </summary>
        private WSHttpBinding _regionalServiceBinding;

        private WebDriveProxySettings _proxySettings;

        #endregion

        #region Properties

        /// <summary>
        /// Broker base address, already ending in the .svc name; it is set only by the static
        /// constructor.
        /// </summary>
        public static string BrokerServerAddress { get; private set; }

        /// <summary>
        /// Used by CreateSharedAccessSignatureBlob to build the blob service URI for a storage
        /// account.
        /// </summary>
        public static string BlobServerAddressFormat { get; private set; }

        public virtual SELiveService SELiveServiceClient { get; private set; }

        public SELiveActivation SELiveActivationClient { get; private set; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the regional service URL for the subscription from the broker, rebuilds the
        /// regional binding for it, and replaces both clients. The flag is cleared first, so any
        /// failure leaves IsSELiveServiceClientInitialized false. The fault catch must stay above
        /// the CommunicationException catch, because FaultException&lt;T&gt; derives from
        /// CommunicationException and would otherwise get the generic connection message.
        /// Exceptions of other types propagate unchanged.
        /// </summary>
        public virtual void ReinitializeSELiveServiceClients(int subscriptionId, IEndpointBehavior regionalServiceEndpointBehavior)
        {
            Trace.LogEnter(GetType().Name, "CreateSELiveServiceClients", "{0}", subscriptionId);

            try
            {
                IsSELiveServiceClientInitialized = false;

                string regionalServiceServerAddress = _seLiveBrokerClient.GetServiceUrl(subscriptionId, ClientVersion);

                var configuration = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>(false);
                _regionalServiceBinding = configuration.CreateBinding(regionalServiceServerAddress, _proxySettings);

                CreateSELiveServiceClient(subscriptionId, regionalServiceServerAddress, regionalServiceEndpointBehavior);
                CreateSELiveActivationClient(subscriptionId, regionalServiceServerAddress);

                IsSELiveServiceClientInitialized = true;
            }
            catch (SELiveServiceClientInitializationFailedException)
            {
                throw;
            }
            catch (FaultException<NoSuitableServiceFoundFault>)
            {
                throw new SELiveServiceClientInitializationFailedException(subscriptionId, ClientVersion, "No regional SpeechDrive service is associated to your SpeechExec Live subscription, therefore you currently cannot use SpeechExec Live.", Resources.ErrorNoSuitableRegionalServiceFound);
            }
            catch (CommunicationException communicationException)
            {
                throw new SELiveServiceClientInitializationFailedException(subscriptionId, ClientVersion, "Could not connect to the SE Live server.", Resources.ErrorCouldNotConnectToSELiveServerSpecificError, communicationException);
            }
        }

        /// <summary>
        /// Only clears the flag; the existing clients and binding are kept.
        /// </summary>
        public virtual void DeinitializeSELiveServiceClients()
        {
            Trace.LogEnter(GetType().Name, "DeinitializeSELiveServiceClients");

            IsSELiveServiceClientInitialized = false;
        }

        private void CreateSELiveServiceClient(int subscriptionId, string regionalServiceServerAddress, IEndpointBehavior regionalServiceEndpointBehavior)
        {
            Trace.LogEnter(GetType().Name, "CreateSELiveServiceClient", "{0}", regionalServiceServerAddress);

            // The endpoint is the regional address followed by
            // /WebDriveServer.svc/SELiveServiceAddress. The optional behavior is added through a
            // cast to the concrete SELiveServiceClient, which throws InvalidCastException if
            // ObjectFactory returns another SELiveService type.
            var seLiveServiceEndpointAddress = new EndpointAddress(regionalServiceServerAddress + "/" + SELiveServiceContractName + "/" + SELiveServiceAddress);

            SELiveServiceClient = ObjectFactory
                .GetInstance<SELiveService, SELiveServiceClient>(false, _regionalServiceBinding, seLiveServiceEndpointAddress);

            if (SELiveServiceClient == null)
            {
                throw new SELiveServiceClientInitializationFailedException(subscriptionId, ClientVersion, "Couldn't create SELiveServiceClient object", Resources.ErrorCouldNotConnectToSELiveServer);
            }

            if(regionalServiceEndpointBehavior != null)
            {
                ((SELiveServiceClient) SELiveServiceClient).Endpoint.Behaviors.Add(regionalServiceEndpointBehavior);
            }
        }

        private void CreateSELiveActivationClient(int subscriptionId, string regionalServiceServerAddress)
        {
            Trace.LogEnter(GetType().Name, "CreateSELiveActivationClient", "{0}", regionalServiceServerAddress);

            // Same pattern as the service client, but with the activation path segment and no
            // endpoint behavior.
            var seLiveActivationEndpointAddress = new EndpointAddress(regionalServiceServerAddress + "/" + SELiveServiceContractName + "/" + SELiveActivationServiceAddress);

            SELiveActivationClient = ObjectFactory
                .GetInstance<SELiveActivation, SELiveActivationClient>(false, _regionalServiceBinding, seLiveActivationEndpointAddress);

            if (SELiveActivationClient == null)
            {
                throw new SELiveServiceClientInitializationFailedException(subscriptionId, ClientVersion, "Couldn't create SELiveActivationClient object", Resources.ErrorCouldNotConnectToSELiveServer);
            }
        }

        /// <summary>
        /// Returns a new activation client without changing SELiveActivationClient. It uses the
        /// current regional binding, which was built for the address of the latest
        /// reinitialization, not for this argument.
        /// </summary>
        public virtual SELiveActivation GetSELiveActivationClient(string regionalServiceServerAddress)
        {
            Trace.LogEnter(GetType().Name, "GetSELiveActivationClient", "{0}", regionalServiceServerAddress);

            var seLiveActivationEndpointAddress = new EndpointAddress(regionalServiceServerAddress + "/" + SELiveServiceContractName + "/" + SELiveActivationServiceAddress);

            SELiveActivation result = ObjectFactory
                .GetInstance<SELiveActivation, SELiveActivationClient>(false, _regionalServiceBinding, seLiveActivationEndpointAddress);

            return result;
        }

        /// <summary>
        /// Like GetSELiveActivationClient, but for the service endpoint; the optional behavior is
        /// added through the same cast as in CreateSELiveServiceClient.
        /// </summary>
        public virtual SELiveService GetSELiveServiceClient(string regionalServiceServerAddress, IEndpointBehavior endpointBehaviour)
        {
            Trace.LogEnter(GetType().Name, "GetSELiveActivationClient", "{0}", regionalServiceServerAddress);

            var seLiveActivationEndpointAddress = new EndpointAddress(regionalServiceServerAddress + "/" + SELiveServiceContractName + "/" + SELiveServiceAddress);

            SELiveService result = ObjectFactory
                .GetInstance<SELiveService, SELiveServiceClient>(false, _regionalServiceBinding, seLiveActivationEndpointAddress);

            if (endpointBehaviour != null)
            {
                ((SELiveServiceClient)result).Endpoint.Behaviors.Add(endpointBehaviour);
            }

            return result;
        }

        public virtual SubscriptionListContext GetAssociatedSubscriptionList(string email, string password, int role)
        {
            Trace.LogEnter(GetType().Name, "GetAssociatedSubscriptionList", "{0}, {1}", email, role);
            // The trace above records the email and role but not the password.
            return _seLiveBrokerClient.GetAssociatedSubscriptionList(email, password, role, ClientVersion);
        }

        public virtual PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, Guid activationId, int role)
        {
            Trace.LogEnter(GetType().Name, "GetAssociatedSubscriptionList", "{0}, {1}, {2}", subscriptionId, activationId, role);
            return _seLiveBrokerClient.GetSubscriptionForActivation(subscriptionId, activationId, role, ClientVersion);
        }

        public virtual PreActivationDetailsContext GetSubscriptionForActivationWihoutId(Guid activationId, int role)
        {
            Trace.LogEnter(GetType().Name, "GetSubscriptionForActivationWihoutId", "{0}, {1}", activationId, role);
            return _seLiveBrokerClient.GetSubscriptionForActivationWithoutSubscriptionId(activationId, role, ClientVersion);
        }

        public virtual Stream OpenBlobStreamForRead(UnsealedCloudBlockBlob blob)
        {
            Trace.LogEnter(GetType().Name, "OpenBlobStreamForRead");
            return blob.OpenRead();
        }

        public virtual Stream OpenBlobStreamForWrite(UnsealedCloudBlockBlob blob)
        {
            Trace.LogEnter(GetType().Name, "OpenBlobStreamForWrite");
            // Opens the write stream with the chunk size shared by the encrypt/decrypt transfer
            // controllers.
            return blob.OpenWrite(FileTransferControllerEncryptDecryptBase.ChunkSize);
        }

        public virtual UnsealedCloudBlockBlob CreateSharedAccessSignatureBlob(FileTransferToken fileTransferToken)
        {
            Trace.LogEnter(GetType().Name, "CreateSharedAccessSignatureBlob");

            // The token's shared access signature is the only credential, so access is limited to
            // what that signature grants.
            var credentials = new StorageCredentials(fileTransferToken.AccessSignature);

            var storageClient = new CloudBlobClient(new Uri(string.Format(BlobServerAddressFormat, fileTransferToken.StorageAccount)), credentials);

            var configuration = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>(false);
            int connectionTimeoutSeconds = configuration.GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();
            // The retry delay is the timeout in whole seconds divided by 5 (integer division),
            // capped at 0.5 s, with up to 5 retries. For example, a 30 s timeout gives 30/5 = 6,
            // so the delay is 0.5 s, while a 3 s timeout gives 3/5 = 0, so the retries run without
            // a delay.
            storageClient.RetryPolicy = new Microsoft.WindowsAzure.Storage.RetryPolicies.LinearRetry(TimeSpan.FromSeconds(Math.Min(0.5, connectionTimeoutSeconds / 5)), 5);

            // Splits at the first '/', so a TransferId of "c/a/b" gives container "c" and blob
            // "a/b". A TransferId without '/' gives an index of -1, and Substring then throws
            // ArgumentOutOfRangeException.
            var separatorIndex = fileTransferToken.TransferId.IndexOf('/');
            var containerName = fileTransferToken.TransferId.Substring(0, separatorIndex);
            var blobName = fileTransferToken.TransferId.Substring(separatorIndex + 1);

            var containerReference = storageClient.GetContainerReference(containerName);
            var blobReference = containerReference.GetBlockBlobReference(blobName);

            var blob = new UnsealedCloudBlockBlob(blobReference);

            return blob;
        }

        /// <summary>
        /// True only after ReinitializeSELiveServiceClients has created both regional clients. It
        /// is cleared at the start of that method and by DeinitializeSELiveServiceClients.
        /// </summary>
        public bool IsSELiveServiceClientInitialized { get; private set; }

        /// <summary>
        /// Fixed version string sent with each broker call here and carried in the initialization
        /// exceptions.
        /// </summary>
        public string ClientVersion
        {
            get { return "1.880.0.0"; }
        }

        #endregion
    }
}
