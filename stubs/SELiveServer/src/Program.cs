// Stands in for the cloud drive service as a process: hosts the broker and the regional service
// over WCF on 127.0.0.1, seeded with a demo subscription, with blobs in azurite.
using System;
using System.ServiceModel;
using System.Threading;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SELiveServer
{
    /// <summary>
    /// Usage: SELiveServer.exe [--port 8731] [--blob-endpoint http://127.0.0.1:10000/{0}]
    /// [--account selivestub] [--key base64]. Runs until Enter is pressed or stdin closes, or
    /// until killed when --wait is given.
    /// </summary>
    public static class Program
    {
        /// <summary>The demo subscription, user and folders.</summary>
        public const int DemoSubscriptionId = 4711;
        public const string DemoUser = "author@example.com";
        public const string DemoPassword = "demo-password";
        public static readonly Guid DemoInbox = new Guid("a1b2c3d4-0000-4000-8000-000000000001");
        public static readonly Guid DemoFinished = new Guid("a1b2c3d4-0000-4000-8000-000000000002");

        /// <summary>The blob store account of the stand-in (azurite is started with it).</summary>
        public const string DefaultAccount = "selivestub";
        public const string DefaultKey = "c2VsaXZlLXN0YW5kLWluLWJsb2Itc3RvcmUta2V5LTA=";
        public const string DefaultBlobEndpoint = "http://127.0.0.1:10000/{0}";

        public static int Main(string[] args)
        {
            int port = int.Parse(Arg(args, "--port", "8731"));
            string baseUrl = "http://127.0.0.1:" + port;
            var state = CreateDemoState(baseUrl + "/regional");
            var blobs = new BlobStore(Arg(args, "--account", DefaultAccount), Arg(args, "--key", DefaultKey), Arg(args, "--blob-endpoint", DefaultBlobEndpoint));

            using (ServiceHost broker = Host(new SELiveBrokerStandIn(state), baseUrl + "/SELiveBroker.svc", typeof(ISELiveBroker), "SELiveBrokerServiceAddress"))
            using (ServiceHost regional = Host(new SELiveServiceStandIn(state, blobs), state.RegionalServiceUrl + "/WebDriveServer.svc", typeof(SELiveService), "SELiveServiceAddress"))
            {
                Console.WriteLine("broker:   {0}/SELiveBroker.svc/SELiveBrokerServiceAddress", baseUrl);
                Console.WriteLine("regional: {0}/WebDriveServer.svc/SELiveServiceAddress", state.RegionalServiceUrl);
                Console.WriteLine("demo: subscription {0}, user {1}, password {2}", DemoSubscriptionId, DemoUser, DemoPassword);
                if (Array.IndexOf(args, "--wait") >= 0)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
                Console.ReadLine();
            }
            return 0;
        }

        /// <summary>The demo subscription with an inbox and a finished folder.</summary>
        public static ServerState CreateDemoState(string regionalServiceUrl)
        {
            var state = new ServerState { RegionalServiceUrl = regionalServiceUrl };
            state.AddSubscription(DemoSubscriptionId, "Demo subscription", DemoUser, DemoPassword,
                Tuple.Create(DemoInbox, FolderTypes.General), Tuple.Create(DemoFinished, FolderTypes.Finished));
            return state;
        }

        /// <summary>Hosts the instance with the binding the client uses (no security, no reliable session).</summary>
        public static ServiceHost Host(object instance, string address, Type contract, string endpoint)
        {
            var binding = new WSHttpBinding(SecurityMode.None, false) { MaxReceivedMessageSize = int.MaxValue };
            binding.ReaderQuotas.MaxArrayLength = int.MaxValue;
            var host = new ServiceHost(instance, new Uri(address));
            host.AddServiceEndpoint(contract, binding, endpoint);
            host.Open();
            // Mono's ServiceHost.Open leaves an ambient transaction on the calling thread, which
            // would enlist every later database connection of that thread.
            System.Transactions.Transaction.Current = null;
            return host;
        }

        private static string Arg(string[] args, string name, string defaultValue)
        {
            int index = Array.IndexOf(args, name);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : defaultValue;
        }
    }
}
