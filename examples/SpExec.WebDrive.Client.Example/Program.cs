/*
 * Runs a full upload and download round trip on one machine. It first writes the broker and blob
 * URL settings to the registry, then hosts the broker and regional service over WCF. Both services
 * share one ServerState, and the regional service also stores blobs in a BlobStore. Client A goes
 * online, writes a dictation into its cache inbox and copies it up. Client B starts from an empty
 * cache, refreshes the inbox and plays the dictation back. The exit code is 0 only if B's audio
 * bytes equal A's. Each client's services live in ObjectFactory between StartClient and
 * StopClient, so the two clients must not overlap.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using Microsoft.Win32;
using SELiveServer;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ViewModels;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.ViewModels.SingleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Examples;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Example
{
    /// <summary>
    /// The worklist's side of the cloud drive client: points the client at the stand-in service
    /// (hosted here over WCF on 127.0.0.1, blobs in azurite), goes online, copies a new dictation
    /// into the drive, then on a second client's cache refreshes the folder and plays the
    /// dictation back, which downloads its audio.
    /// Usage: SpExec.WebDrive.Client.Example.exe [work folder] [--port 8731]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// This key is handed to the view as its BlobPassword.
        /// </summary>
        private const string BlobPassword = "0123456789abcdef0123456789ABCDEF";

        public static int Main(string[] args)
        {
            // The first argument is the work folder unless it starts with "--". With only "--port
            // 9000", the work folder is the temp subfolder and the port is 9000.
            string work = args.Length > 0 && !args[0].StartsWith("--") ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "WebDriveClientExample");
            // The value after "--port" is parsed as the port; without the switch the port is 8731.
            int port = args.Contains("--port") ? int.Parse(args[Array.IndexOf(args, "--port") + 1]) : 8731;
            string baseUrl = "http://127.0.0.1:" + port;

            // The settings beside the broker URL that point the client at this machine.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AzureController.WEBDRIVE_URL_REGKEY))
            {
                // CreateSubKey opens the key under the current user if it exists, and these values
                // remain after the run.
                key.SetValue("SpeechDriveBrokerURL", baseUrl);
                key.SetValue("SpeechDriveBlobURLFormat", SELiveServer.Program.DefaultBlobEndpoint);
            }

            // One state backs both hosted services, so the file recorded by A's upload is the one
            // B's refresh lists; its Files count is printed after the copy.
            ServerState state = SELiveServer.Program.CreateDemoState(baseUrl + "/regional");
            var blobs = new BlobStore(SELiveServer.Program.DefaultAccount, SELiveServer.Program.DefaultKey, SELiveServer.Program.DefaultBlobEndpoint);
            // The using blocks close both hosts on every exit, including the early return 1.
            using (SELiveServer.Program.Host(new SELiveBrokerStandIn(state), baseUrl + "/SELiveBroker.svc", typeof(ISELiveBroker), "SELiveBrokerServiceAddress"))
            using (SELiveServer.Program.Host(new SELiveServiceStandIn(state, blobs), state.RegionalServiceUrl + "/WebDriveServer.svc", typeof(SELiveService), "SELiveServiceAddress"))
            {
                // One view serves both clients, so A and B share the subscription, user and blob
                // password.
                var view = new ConsoleView(SELiveServer.Program.DemoSubscriptionId, SELiveServer.Program.DemoUser, BlobPassword);

                Console.WriteLine("client A (cache in {0}):", Path.Combine(work, "A"));
                StartClient(Path.Combine(work, "A"), view);
                // TryGoOnline returns null on failure; the run then ends with 1.
                UserSettingsContext settings = ObjectFactory.GetInstance<MainController>().TryGoOnline(view, ErrorHandlingType.AlwaysShowErrors);
                if (settings == null)
                {
                    Console.WriteLine("could not go online");
                    return 1;
                }
                Console.WriteLine("  online, folders: {0}", string.Join(", ", settings.FolderConfiguration.Folders.Select(f => f.FolderId + " (type " + f.FolderType + ")")));

                // A new dictation recorded into the inbox folder of the drive.
                Guid inbox = settings.FolderConfiguration.Folders[0].FolderId;
                // The first configured folder serves as the inbox. Its cache path comes from the
                // registered RootedPathProvider: root, dictations subpath, subscription id, folder
                // GUID.
                string inboxA = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDictationsFolderForSubscriptionIDFolderId(view.SubscriptionId, inbox);
                Directory.CreateDirectory(inboxA);
                string audioA = Path.Combine(inboxA, "rec0001.dss");
                // The 700000 audio bytes are deterministic, byte i*7 truncated (i=37 gives 259,
                // stored as 3), so the later byte comparison is meaningful.
                File.WriteAllBytes(audioA, Enumerable.Range(0, 700000).Select(i => (byte)(i * 7)).ToArray());
                // The sidecar is named audio path plus ".xml", the name
                // ConsoleView.GetDictationPropertyObject resolves.
                File.WriteAllText(audioA + ".xml", "<NewDataSet><DictationProperties><PropertyIdentifier>Author</PropertyIdentifier><PropertyValue>demo</PropertyValue></DictationProperties></NewDataSet>");
                bool copied = new CopyDictationVM(view).DoCopy(audioA, false);
                Console.WriteLine("  uploaded rec0001.dss: {0}; the server holds {1} files", copied, state.Files.Count);
                // A's repository is disposed and its registrations removed before B registers the
                // same types.
                StopClient();

                Console.WriteLine("client B (cache in {0}):", Path.Combine(work, "B"));
                // StartClient deletes B's folder first, so B always starts without the dictation
                // and must get it from the server.
                StartClient(Path.Combine(work, "B"), view);
                string inboxB = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDictationsFolderForSubscriptionIDFolderId(view.SubscriptionId, inbox);
                Directory.CreateDirectory(inboxB);
                new RefreshFolderVM(view).Refresh(new[] { inboxB }, true);
                Console.WriteLine("  after refresh: {0}", string.Join(", ", Directory.GetFiles(inboxB).Select(Path.GetFileName)));
                string audioB = Path.Combine(inboxB, "rec0001.dss");
                new PlaybackDictationVM(view).Playback(audioB);
                // A missing download gives false rather than an exception.
                bool same = File.Exists(audioB) && File.ReadAllBytes(audioB).SequenceEqual(File.ReadAllBytes(audioA));
                Console.WriteLine("  downloaded audio equals the uploaded one: {0}", same);
                StopClient();
                return same ? 0 : 1;
            }
        }

        /// <summary>
        /// What the worklist does when the cloud drive starts: the cache of this client, its
        /// repository, the online state and the service clients with the user's credentials.
        /// </summary>
        private static void StartClient(string root, ConsoleView view)
        {
            // An existing cache folder is deleted so every client starts empty.
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
            // The path provider is registered before the repository is created and initialized.
            ObjectFactory.RegisterInstance<LocalCacheFolderPathProvider>(new RootedPathProvider(root));
            var repository = new LocalCacheRepository();
            repository.Initialize();
            ObjectFactory.RegisterInstance<ILocalCacheRepository>(repository);
            ObjectFactory.RegisterInstance(new ConnectionManager());
            // The demo password is encrypted before it goes into the account. The account is
            // wrapped in an endpoint behavior and handed to the AzureController with the
            // subscription id.
            var credentials = new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(view.SubscriptionId, view.UserName, Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString(SELiveServer.Program.DemoPassword), UserRole.Author)));
            ObjectFactory.RegisterInstance(new AzureController(null, credentials, view.SubscriptionId));
        }

        private static void StopClient()
        {
            ((IDisposable)ObjectFactory.GetInstance<ILocalCacheRepository>()).Dispose();
            // After disposal, the four types registered by StartClient are removed, so the next
            // StartClient's instances are the ones resolved.
            ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
            ObjectFactory.UnregisterInstance(typeof(LocalCacheFolderPathProvider));
            ObjectFactory.UnregisterInstance(typeof(ConnectionManager));
            ObjectFactory.UnregisterInstance(typeof(AzureController));
        }
    }
}
