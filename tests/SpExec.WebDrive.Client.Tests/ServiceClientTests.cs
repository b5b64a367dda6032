using System;
using System.Linq;
using System.ServiceModel;
using SELiveServer;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.Client.WebDriveServer;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// The service clients built from the broker, over WCF on 127.0.0.1.
    /// </summary>
    public class ServiceClientTests : ClientTestBase
    {
        private readonly ServiceHost _broker;
        private readonly ServiceHost _regional;

        public ServiceClientTests()
        {
            // These are removed so the controller cannot use registered instances and must connect
            // over WCF to the hosts opened below.
            ObjectFactory.UnregisterInstance(typeof(SELiveService));
            ObjectFactory.UnregisterInstance(typeof(ISELiveBroker));
            _broker = SELiveServer.Program.Host(new SELiveBrokerStandIn(State), "http://127.0.0.1:" + BrokerPort + "/SELiveBroker.svc", typeof(ISELiveBroker), "SELiveBrokerServiceAddress");
            _regional = SELiveServer.Program.Host(new SELiveServiceStandIn(State, Blobs), State.RegionalServiceUrl + "/WebDriveServer.svc", typeof(SELiveService), "SELiveServiceAddress");
        }

        private static ClientEndpointBehavior Credentials(string password)
        {
            return new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(SELiveServer.Program.DemoSubscriptionId, SELiveServer.Program.DemoUser, Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString(password), UserRole.Author)));
        }

        [Fact]
        public void ClientsFromBroker_CarryCredentialsInHeaders()
        {
            var controller = new AzureController(null, Credentials(SELiveServer.Program.DemoPassword), SELiveServer.Program.DemoSubscriptionId);

            Assert.True(controller.IsSELiveServiceClientInitialized);
            // Two folders confirm that the call reached the regional host with valid credentials.
            Assert.Equal(2, controller.SELiveServiceClient.GetUserSettings(SELiveServer.Program.DemoUser, UserRole.Author).FolderConfiguration.Folders.Length);

            // A client for the same URL with a wrong password is built without error; the fault
            // appears only on the first call.
            var wrongPassword = controller.GetSELiveServiceClient(State.RegionalServiceUrl, Credentials("wrong"));
            Assert.Throws<FaultException<UserDoesNotExistOrPasswordIsInvalidFault>>(() => wrongPassword.GetUserSettings(SELiveServer.Program.DemoUser, UserRole.Author));
        }

        [Fact]
        public void UnknownSubscription_FailsWithNoRegionalServiceMessage()
        {
            // Subscription 99 has no regional service, so construction itself throws, carrying the
            // localized message from the resources.
            var ex = Assert.Throws<SELiveServiceClientInitializationFailedException>(() => new AzureController(null, null, 99));

            Assert.Equal(Resources.ErrorNoSuitableRegionalServiceFound, ex.LocalizedMessage);
        }

        [Fact]
        public void SubscriptionLookUps_ByPasswordFoundAndActivationRefused()
        {
            var controller = new AzureController(null, null, 0);

            SubscriptionContext found = controller.GetAssociatedSubscriptionList(SELiveServer.Program.DemoUser, SELiveServer.Program.DemoPassword, 0).AssociatedSubscriptions.Single();
            Assert.Equal(SELiveServer.Program.DemoSubscriptionId, found.SubscriptionId);
            Assert.Throws<FaultException<UserDoesNotExistOrPasswordIsInvalidFault>>(() => controller.GetAssociatedSubscriptionList(SELiveServer.Program.DemoUser, "wrong", 0));
            // A freshly generated Guid is an unknown activation id, and it is answered with
            // NoSuitableServiceFoundFault.
            Assert.Throws<FaultException<NoSuitableServiceFoundFault>>(() => controller.GetSubscriptionForActivationWihoutId(Guid.NewGuid(), 0));
        }

        public override void Dispose()
        {
            _broker.Close();
            _regional.Close();
            base.Dispose();
        }
    }
}
