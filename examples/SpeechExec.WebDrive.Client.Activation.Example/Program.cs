using System;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using SELiveServer;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Examples;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace SpeechExec.WebDrive.Client.Activation.Example
{
    /// <summary>
    /// The worklist's side of the cloud drive settings, against the stand-in service (hosted here
    /// over WCF on 127.0.0.1): the stored settings go to the settings controller, the client goes
    /// online and the controller takes over the account's folders and service flags, the client
    /// state follows; then the account wizard's view model logs in and lists the subscriptions.
    /// Usage: SpeechExec.WebDrive.Client.Activation.Example.exe [work folder] [--port 8741]
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // A first argument not starting with "--" is the work folder, made absolute; otherwise
            // a fixed folder under the temp path is used. StartClient deletes this folder if it
            // exists, so it must not hold anything to keep.
            string work = args.Length > 0 && !args[0].StartsWith("--") ? Path.GetFullPath(args[0]) : Path.Combine(Path.GetTempPath(), "WebDriveActivationExample");
            // "--port" must be followed by a decimal number; without "--port" the port is 8741.
            int port = args.Contains("--port") ? int.Parse(args[Array.IndexOf(args, "--port") + 1]) : 8741;
            string baseUrl = "http://127.0.0.1:" + port;
            // The broker address goes under the key named by AzureController.WEBDRIVE_URL_REGKEY
            // in the current user hive; CreateSubKey opens the key or creates it when missing.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AzureController.WEBDRIVE_URL_REGKEY))
            {
                key.SetValue("SpeechDriveBrokerURL", baseUrl);
            }
            ApplicationInfo.I.Level = ApplicationLevel.Premium;
            ApplicationInfo.I.Role = Role.Author;

            // The regional service URL passed here lies under the same base address and port as
            // the broker.
            ServerState state = SELiveServer.Program.CreateDemoState(baseUrl + "/regional");
            var blobs = new BlobStore(SELiveServer.Program.DefaultAccount, SELiveServer.Program.DefaultKey, SELiveServer.Program.DefaultBlobEndpoint);
            using (SELiveServer.Program.Host(new SELiveBrokerStandIn(state), baseUrl + "/SELiveBroker.svc", typeof(ISELiveBroker), "SELiveBrokerServiceAddress"))
            using (SELiveServer.Program.Host(new SELiveServiceStandIn(state, blobs), state.RegionalServiceUrl + "/WebDriveServer.svc", typeof(SELiveService), "SELiveServiceAddress"))
            {
                int subscriptionId = SELiveServer.Program.DemoSubscriptionId;
                string user = SELiveServer.Program.DemoUser;
                string password = SELiveServer.Program.DemoPassword;
                // Must run before the ConnectionManager and AzureController are fetched from
                // ObjectFactory further down, since it registers those instances.
                StartClient(work, subscriptionId, user, password);

                // Stored settings of the account, as the worklist keeps them.
                var stored = new DSAPPSETTINGS();
                stored.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseWebDrive, true);
                stored.APPSETTINGS.SetSettingValue(WebDriveSettingIds.SubscriptionId, subscriptionId);
                stored.APPSETTINGS.SetSettingValue(WebDriveSettingIds.AccountName, user);
                // The stored settings take the password encrypted with Encryption.I, the same
                // encryption StartClient uses for the service credentials.
                stored.APPSETTINGS.SetSettingValue(WebDriveSettingIds.AccountPassword, Encryption.I.EncryptString(password));

                var mainController = ObjectFactory.GetInstance<MainController>(true);
                var settingsController = ObjectFactory.GetInstance<WebDriveSettingsController>(true);
                settingsController.Initialize(mainController);
                var stateController = new ClientStateController();
                // Handlers are attached before Initialize and LoadSettings, so changes raised
                // during those calls are printed too.
                stateController.AggregatedClientStateChanged += e => Console.WriteLine("client state: {0}", e.ClientState);
                stateController.Initialize(ObjectFactory.GetInstance<ConnectionManager>(), settingsController);
                settingsController.SELiveClientSettingsChanged += e => Console.WriteLine("settings changed: {0} folder(s), transcription service {1}, speech recognition {2}",
                    e.AppSettingsDS.LIVEFOLDERS.Rows.Count, e.IsTSEnabled ? "on" : "off", e.IsSREnabled ? "on" : "off");
                settingsController.LoadSettings(stored);

                Console.WriteLine("going online as {0}", user);
                var view = new ConsoleView(subscriptionId, user);
                // A null result is treated as failure; the method returns 1 and the using blocks
                // still stop both hosts.
                if (mainController.TryGoOnline(view, ErrorHandlingType.AlwaysShowErrors) == null)
                {
                    Console.WriteLine("could not go online");
                    return 1;
                }
                // Finished folders are listed before general ones, each as its key and value.
                foreach (var folder in settingsController.GetSELiveFoldersForType(WebDriveFolderTypes.Finished).Concat(settingsController.GetSELiveFoldersForType(WebDriveFolderTypes.General)))
                {
                    Console.WriteLine("  folder '{0}' in {1}", folder.Key, folder.Value);
                }
                // Hides the finished folder, then reads the flag back so the printed value is what
                // the controller reports now.
                settingsController.SetSELiveFolderVisibility(WebDriveFolderTypes.Finished, false);
                Console.WriteLine("finished folder shown: {0}", settingsController.GetSELiveFolderVisibility(WebDriveFolderTypes.Finished));

                // The account wizard's view model: the window would show its pages; here the log-in
                // page is filled in and its subscriptions are asked from the broker.
                using (var wizard = new ConfigurationWizardVM(UserRole.Author, user, Encryption.I.EncryptString(password), null))
                {
                    // The cast assumes the wizard opens on its log-in page; on any other page type
                    // it throws InvalidCastException.
                    var logIn = (ChangeUserVM)wizard.CurrentPageVM;
                    Console.WriteLine("wizard on page {0}, log-in possible: {1}", wizard.CurrentPage, wizard.IsNextEnabled);
                    // The page's own log-in (Next) reads the keyboard and marshals through
                    // Dispatcher.Invoke(Action), which need WPF on Windows; its broker call is this:
                    var subscriptions = ObjectFactory.GetInstance<AzureController>().GetAssociatedSubscriptionList(logIn.Email, logIn.Password, (int)logIn.UserRole);
                    foreach (var subscription in subscriptions.AssociatedSubscriptions)
                    {
                        logIn.Accounts.Add(subscription);
                        Console.WriteLine("  subscription {0} '{1}' at {2}", subscription.SubscriptionId, subscription.SubscriptionName, subscription.RegionalServiceBaseUrl);
                    }
                    // Assumes the broker returned at least one subscription.
                    logIn.SelectedAccount = logIn.Accounts[0];
                    // IsLoggedIn is set directly because the page's own log-in is not run; the
                    // next line shows how this changes IsNextEnabled.
                    logIn.IsLoggedIn = true;
                    Console.WriteLine("account selected, next step (fetch folders) possible: {0}", wizard.IsNextEnabled);
                    Console.WriteLine("wizard settings before finishing: {0}", wizard.WebDriveSettings == null ? "none" : "some");
                }
                // Disposes the cache before the exit code is read and before the hosts are
                // stopped.
                StopClient();
                return stateController.ClientState == AggregatedClientState.FullFunctionality ? 0 : 1;
            }
        }

        /// <summary>
        /// What the worklist does when the cloud drive starts: the cache of this client, the online
        /// state and the service clients with the user's credentials.
        /// </summary>
        private static void StartClient(string root, int subscriptionId, string user, string password)
        {
            // Deletes the whole folder tree, so each run starts with an empty cache.
            if (Directory.Exists(root))
            {
                Directory.Delete(root, true);
            }
            // The path provider is registered first; the repository is then created, initialized
            // and only then registered.
            ObjectFactory.RegisterInstance<LocalCacheFolderPathProvider>(new RootedPathProvider(root));
            var repository = new LocalCacheRepository();
            repository.Initialize();
            ObjectFactory.RegisterInstance<ILocalCacheRepository>(repository);
            ObjectFactory.RegisterInstance(new ConnectionManager());
            // The endpoint behavior wraps a message inspector built from the subscription, user
            // name, encrypted password and author role.
            var credentials = new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(subscriptionId, user, Encryption.I.EncryptString(password), UserRole.Author)));
            ObjectFactory.RegisterInstance(new AzureController(null, credentials, subscriptionId));
        }

        private static void StopClient()
        {
            ((IDisposable)ObjectFactory.GetInstance<ILocalCacheRepository>()).Dispose();
            // The disposed repository is then removed from ObjectFactory.
            ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
        }

        /// <summary>Progress and errors of the cloud drive calls, on the console.</summary>
        private sealed class ConsoleView : IWebDriveViewBase
        {
            /// <summary>
            /// Each view has its own EventManager, which the EventManager property returns.
            /// </summary>
            private readonly SpExec.WebDrive.Client.EventManager _eventManager = new SpExec.WebDrive.Client.EventManager();

            public ConsoleView(int subscriptionId, string userName)
            {
                SubscriptionId = subscriptionId;
                UserName = userName;
            }

            public int SubscriptionId { get; private set; }
            public string UserName { get; private set; }
            /// <summary>
            /// The view reports no blob password, no abort and no background or speech recognition
            /// work; the dictation members below do nothing, or return null or an empty array.
            /// </summary>
            public string BlobPassword { get { return string.Empty; } }
            public string DictationFileSpec { get; set; }
            public bool IsProgressAborted { get { return false; } }
            public bool ExcludeBackgroundProcessedItems { get { return false; } }
            public bool IsSRQueueRunning { get { return false; } }
            public SpExec.WebDrive.Client.EventManager EventManager { get { return _eventManager; } }
            public void UpdateProgressText(string text) { }
            public void UpdateProgressPercent(int percent) { }
            /// <summary>
            /// Errors and exceptions are only written to the console; no dialog is shown.
            /// </summary>
            public void ShowErrorDialog(string message) { Console.WriteLine("  error: " + message); }
            public void HandleExceptions(Exception ex) { Console.WriteLine("  exception: " + ex.Message); }
            public void SetDictationFileSpec(string dictationFileSpec) { DictationFileSpec = dictationFileSpec; }
            public IDictationProperty GetDictationPropertyObject(string dictationFilePath) { return null; }
            public IDictationProperty GetDictationPropertyObjectWithoutCaching(string dictationFilePath) { return null; }
            public IDictationProperty CreateWebDriveDictationFromXml(string xmlFilePath) { return null; }
            public void RenameDictation(string dictationFilePath, string newDictationFilePath) { }
            public void DeleteDictationEntryFromFolder(string dictationFilePath) { }
            public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning() { }
            public void ClearAttachedDocument(string dictationFilePath) { }
            public void DeleteNonProxySettingsAndRestartUploadQueue() { }
            public void ExportDictationLocally() { }
            public void SwitchOffWebDrive() { }
            public string[] GetXmlFilesInFolder(string localFolderPath) { return new string[0]; }
        }
    }
}
