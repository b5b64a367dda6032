/*
 * Tests how the worklist connects to the cloud drive client. It covers starting the client state
 * controller with or without logon values, round-tripping the settings kept in a user setting,
 * toolbar tools and functions following connection and settings changes, and running work items on
 * another thread behind a progress window. The constructor clears the object factory instances the
 * tests depend on and registers a TestMainController and a proxy-based cache repository before
 * anything starts. Dispose deinitializes the shared controller and queue worker, removes the
 * registrations again and deletes the registry value it wrote.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Threading;
using Microsoft.Win32;
using SpExec.Functionality.Main;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.ThreadParams;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Interfaces;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Toolbar;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// The cloud drive glue: start with settings and logon values, settings round trip, client
    /// state and service settings reaching the toolbar, work items behind the progress window.
    /// </summary>
    public class WebDriveTests : WorklistTestBase
    {
        private const string SpeechDriveKey = @"SOFTWARE\Zentevik Speech\SpeechExec\SpeechDrive";
        /// <summary>
        /// Types whose instances the tests register or the startup creates. They are unregistered
        /// before and after each test so no instance from an earlier test is reused.
        /// </summary>
        private static readonly Type[] CloudTypes =
        {
            typeof(MainController), typeof(ConnectionManager), typeof(WebDriveSettingsController), typeof(ClientStateController),
            typeof(ILocalCacheRepository), typeof(AzureController), typeof(SpExec.WebDrive.LocalCache.LocalCacheFolderPathProvider)
        };
        private readonly TestMainController _main = new TestMainController();

        public WebDriveTests()
        {
            // The broker is asked on this machine only (nothing listens there: the logon falls back).
            using (var key = Registry.CurrentUser.CreateSubKey(SpeechDriveKey))
                key.SetValue("SpeechDriveBrokerURL", "http://127.0.0.1:9");
            foreach (var type in CloudTypes)
                ObjectFactory.UnregisterInstance(type);
            ObjectFactory.RegisterInstance<MainController>(_main);
            ObjectFactory.RegisterInstance(new SpExec.WebDrive.LocalCache.LocalCacheFolderPathProvider(Common.Enums.WorklistAppType.Author, true));
            Cache = FakeCacheRepository.Register();
            // The main form must exist before startup because the tests read its
            // UploadQueueViewEnabled flag.
            FormManager.I.WLMain = new WLMainForm();
        }

        internal FakeCacheRepository Cache { get; }

        public override void Dispose()
        {
            // Shared singletons are torn down first, while the main form and the registrations
            // they may use are still in place.
            WebDriveFunctionality.I.DeinitializeWebDriveClientStateController();
            Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue.WebDriveQueueUploader.I.Deinitialize();
            Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue.WebDriveQueueUploader.I.UploadQueue.UploadQueue.Clear();
            FormManager.I.WLMain.Dispose();
            FormManager.I.WLMain = null;
            foreach (var type in CloudTypes)
                ObjectFactory.UnregisterInstance(type);
            // The false argument keeps DeleteValue from throwing when the value is already gone.
            using (var key = Registry.CurrentUser.CreateSubKey(SpeechDriveKey))
                key.DeleteValue("SpeechDriveBrokerURL", false);
            base.Dispose();
        }

        /// <summary>
        /// Parses the WebDrive_Settings user setting, so assertions check what was persisted rather
        /// than what a controller holds in memory.
        /// </summary>
        private static DSAPPSETTINGS StoredSettings()
        {
            return WebDriveFunctionality.I.LoadWebDriveSettings(UserSettController.I.getStringItem(SettingIDs.WebDrive_Settings).Value);
        }

        [Fact]
        public void Initialize_WithLogonArguments_StoresAccountAndStartsCacheAndQueue()
        {
            var toolbar = WorklistToolbar.Create(null, f => { });

            // With subscription 42 and an account name, startup must write both into the stored
            // settings, turn the cloud drive on, call the cache's Initialize once and register the
            // controller and cloud instances.
            WebDriveFunctionality.I.InitializeWebDriveClientStateController(toolbar, 42, "author@example.com", "encrypted");

            var stored = StoredSettings();
            Assert.Equal(42, stored.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", 0));
            Assert.Equal("author@example.com", stored.APPSETTINGS.GetSettingValue("WebDrive_AccountName", (string)null));
            Assert.True(stored.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false));
            Assert.Equal(42, ObjectFactory.GetInstance<WebDriveSettingsController>().Settings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", 0));
            Assert.Equal(1, Cache.InitializeCalls);
            var dictation = Guid.NewGuid();
            // Raising the captured UploadQueueItemAdded handler shows that startup subscribed the
            // queue worker. The item lands in the shared queue, found by its dictation id, with
            // its file name.
            Cache.Added(new SpExec.WebDrive.LocalCache.Model.CacheItemInfoToUpload(dictation, new SpExec.WebDrive.LocalCache.Model.CacheItemChangeInfo
            {
                CacheItemInfoWithHash = new SpExec.WebDrive.LocalCache.Model.CacheItemInfoWithHash("letter.dss", "Inbox", Guid.NewGuid(), 42, null, dictation)
            }, "author@example.com", DateTime.Now, default(SpExec.WebDrive.LocalCache.Model.UploadPriority)));
            Assert.Equal("letter.dss", Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue.WebDriveQueueUploader.I.UploadQueue.UploadQueue.Rows.Find(dictation)["Filename"]);
            Assert.True(ObjectFactory.ContainsInstance<AzureController>());
        }

        [Fact]
        public void SaveAndLoadSettings_RoundTripThroughTheUserSetting()
        {
            var settings = new DSAPPSETTINGS();
            settings.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerAddress", "proxy.example");
            settings.APPSETTINGS.SetSettingValue("WebDrive_UseTranscriptionService", true);

            WebDriveFunctionality.SaveSELiveSettings(settings);
            var loaded = StoredSettings();

            Assert.Equal("proxy.example", loaded.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerAddress", (string)null));
            Assert.True(loaded.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false));
            // An empty settings string yields null rather than default settings.
            Assert.Null(WebDriveFunctionality.I.LoadWebDriveSettings(string.Empty));
        }

        [Fact]
        public void ClientStateChanges_SwitchCloudToolsAndUploadFunctions()
        {
            var toolbar = WorklistToolbar.Create(null, f => { });
            var settings = new DSAPPSETTINGS();
            settings.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseWebDrive, true);
            settings.APPSETTINGS.SetSettingValue(WebDriveSettingIds.SubscriptionId, 7);
            settings.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, new WebDriveFolder { FolderId = Guid.NewGuid(), FolderType = (int)WebDriveFolderTypes.Archive, IsOwnedByMe = true });
            WebDriveFunctionality.SaveSELiveSettings(settings);

            WebDriveFunctionality.I.InitializeWebDriveClientStateController(toolbar);
            bool newDictHiddenOnline = IsHidden(toolbar, MainFunctionality.NEW_DICT);
            bool clearQueueShownOnline = !IsHidden(toolbar, MainFunctionality.CLEAR_UPLOAD_QUEUE);
            bool uploadsOnline = FunctionalityController.IsEnabled(FunctionalityID.FUNC_WEBDRIVE_UPLOADS);
            // Going offline must hide the clear-queue tool while the transcription tool and the
            // upload queue view stay available.
            ObjectFactory.GetInstance<ConnectionManager>().IsOffline = true;

            Assert.True(newDictHiddenOnline && clearQueueShownOnline && uploadsOnline);
            Assert.True(IsHidden(toolbar, MainFunctionality.CLEAR_UPLOAD_QUEUE));
            Assert.False(IsHidden(toolbar, MainFunctionality.GET_TRANSCRIPTION));
            Assert.True(FunctionalityController.IsEnabled(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE));
            Assert.True(FormManager.I.WLMain.UploadQueueViewEnabled);

            // Deleting the non-proxy settings turns the cloud drive off: the new-dictation tool
            // returns, uploads are disabled and the upload queue view is off.
            ObjectFactory.GetInstance<WebDriveSettingsController>().DeleteNonProxySettings();
            Assert.False(IsHidden(toolbar, MainFunctionality.NEW_DICT));
            Assert.False(FunctionalityController.IsEnabled(FunctionalityID.FUNC_WEBDRIVE_UPLOADS));
            Assert.False(FormManager.I.WLMain.UploadQueueViewEnabled);
        }

        [Fact]
        public void AccountSettingsFromService_ShowSendToolsAndAreSaved()
        {
            var toolbar = WorklistToolbar.Create(null, f => { });
            WebDriveFunctionality.I.InitializeWebDriveClientStateController(toolbar, 7, "author@example.com", "encrypted");
            bool tsVisibleBefore = toolbar[MainFunctionality.SEND_TO_TS_TOOL].IsVisible;

            // Raises UserSettingsRetrieved for subscription 7 with no folders and the
            // transcription service enabled. The send-to-transcription tool and tip should then
            // show, and the enabled flag should be saved.
            _main.Retrieve(7, new UserSettingsContext { FolderConfiguration = new FolderConfiguration { Folders = new WebDriveFolder[0] } }, ts: true);

            Assert.False(tsVisibleBefore);
            Assert.True(toolbar[MainFunctionality.SEND_TO_TS_TOOL].IsVisible);
            Assert.True(toolbar[MainFunctionality.SEND_TO_TS_TIP].IsVisible);
            Assert.True(StoredSettings().APPSETTINGS.GetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", false));
        }

        [Fact]
        public void WorkItem_RunsOnItsThreadBehindTheProgressWindow()
        {
            var param = new RefreshFolderThreadParam(new[] { "folder" });
            Thread worker = null;
            object progressForm = null;

            // The delegate records its thread and the progress form it was handed, sets a label
            // and closes the window with End.
            new WebDriveProcess().Start(p =>
            {
                worker = Thread.CurrentThread;
                var item = (WebDriveThreadParamBase)p;
                progressForm = item.ProgressForm;
                item.ProgressForm.SetProgressLabel("refreshing");
                item.ProgressForm.End();
            }, param, true);

            Assert.NotNull(worker);
            Assert.NotEqual(Thread.CurrentThread, worker);
            Assert.IsType<TransparentProgress>(progressForm);
        }

        /// <summary>
        /// The cast throws InvalidCastException for a toolbar entry that is not a
        /// TemporaryHideableTool.
        /// </summary>
        private static bool IsHidden(SpExec.Controls.Wpf.Toolbar.ViewModels.MainToolbarVM toolbar, MainFunctionality f)
        {
            return ((SpExec.Controls.Wpf.Toolbar.ViewModels.TemporaryHideableTool)toolbar[f]).IsHiddenTemporary;
        }
    }

    /// <summary>The main controller's settings event, raised by the test as after going online.</summary>
    internal class TestMainController : MainController
    {
        /// <summary>
        /// Overridden so this class owns the event and can raise it from Retrieve.
        /// </summary>
        public override event Action<int, UserSettingsContext, TranscriptionServiceAccountSettingsContext, NdevSrSettingsContext> UserSettingsRetrieved;

        internal Func<UserSettingsContext> GoOnline { get; set; } = () => null;

        public override UserSettingsContext TryGoOnline(SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase commonWebDriveView, SpExec.WebDrive.Client.Controllers.ErrorHandlingType errorHandlingType, bool synchronizeFromClient)
        {
            return GoOnline();
        }

        /// <summary>
        /// Raises UserSettingsRetrieved with the given subscription and settings, a transcription
        /// context whose enabled flag is ts, and an NdevSrSettingsContext with empty language code
        /// strings. It throws NullReferenceException if no handler has subscribed.
        /// </summary>
        internal void Retrieve(int subscriptionId, UserSettingsContext settings, bool ts = false)
        {
            UserSettingsRetrieved(subscriptionId, settings,
                new TranscriptionServiceAccountSettingsContext { IsTranscriptionServiceEnabled = ts },
                new NdevSrSettingsContext { SupportedNdevLanguageCodes = "", PreferredNdevLanguageCodes = "" });
        }
    }

    /// <summary>
    /// The local cache as the worklist uses it: counts Initialize and keeps the upload queue
    /// listener so a test can queue a dictation.
    /// </summary>
    internal class FakeCacheRepository : RealProxy
    {
        private FakeCacheRepository() : base(typeof(ILocalCacheRepository)) { }

        internal int InitializeCalls;
        internal Action<SpExec.WebDrive.LocalCache.Model.CacheItemInfoToUpload> Added;

        internal static FakeCacheRepository Register()
        {
            var fake = new FakeCacheRepository();
            // Callers receive the transparent proxy cast to the interface, so every call they make
            // on it ends in Invoke below.
            ObjectFactory.RegisterInstance<ILocalCacheRepository>((ILocalCacheRepository)fake.GetTransparentProxy());
            return fake;
        }

        /// <summary>
        /// Counts Initialize and keeps subscriptions to UploadQueueItemAdded in Added. Every call,
        /// whatever its name, returns a ReturnMessage with a null return value, no out arguments
        /// and the caller's call context.
        /// </summary>
        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            switch (call.MethodName)
            {
                case "Initialize": InitializeCalls++; break;
                case "add_UploadQueueItemAdded": Added += (Action<SpExec.WebDrive.LocalCache.Model.CacheItemInfoToUpload>)call.Args[0]; break;
                case "remove_UploadQueueItemAdded": Added -= (Action<SpExec.WebDrive.LocalCache.Model.CacheItemInfoToUpload>)call.Args[0]; break;
            }
            return new ReturnMessage(null, null, 0, call.LogicalCallContext, call);
        }
    }
}
