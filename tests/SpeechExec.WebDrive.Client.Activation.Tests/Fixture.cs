using System;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// Settings, server folders and the seams the controllers take from the object factory.
    /// </summary>
    internal static class Fixture
    {
        internal static readonly Guid Archive = new Guid("00000000-0000-0000-0000-0000000000a5");
        internal static readonly Guid Finished = new Guid("00000000-0000-0000-0000-0000000000f2");
        internal static readonly Guid Shared = new Guid("00000000-0000-0000-0000-0000000000c3");

        /// <summary>A server folder.</summary>
        internal static WebDriveFolder Folder(Guid id, WebDriveFolderTypes type, bool mine = true, string owner = null, int typeByOther = 0)
        {
            return new WebDriveFolder { FolderId = id, FolderType = (int)type, IsOwnedByMe = mine, OtherOwnerName = owner, FolderTypeByOther = typeByOther };
        }

        /// <summary>A user settings answer of the service with these folders.</summary>
        internal static UserSettingsContext UserSettings(params WebDriveFolder[] folders)
        {
            return new UserSettingsContext { FolderConfiguration = new FolderConfiguration { Folders = folders } };
        }

        /// <summary>Settings of a switched-on account with one archive folder of subscription 7.</summary>
        internal static DSAPPSETTINGS Settings()
        {
            var ds = new DSAPPSETTINGS();
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.UseWebDrive, true);
            ds.APPSETTINGS.SetSettingValue(WebDriveSettingIds.SubscriptionId, 7);
            ds.LIVEFOLDERS.AddOrUpdateWebDriveFolder(7, Folder(Archive, WebDriveFolderTypes.Archive));
            ds.AcceptChanges();
            return ds;
        }

        /// <summary>Edition and role of the running product.</summary>
        internal static void Product(ApplicationLevel level, Role role, bool isStandard = false)
        {
            ApplicationInfo.I.Level = level;
            ApplicationInfo.I.Role = role;
            ApplicationInfo.I.IsStandard = isStandard;
        }
    }

    /// <summary>
    /// The main controller's settings event, raised by the test as after going online.
    /// </summary>
    internal class TestMainController : MainController
    {
        public override event Action<int, UserSettingsContext, TranscriptionServiceAccountSettingsContext, NdevSrSettingsContext> UserSettingsRetrieved;

        internal void Retrieve(int subscriptionId, UserSettingsContext settings, bool ts = false, bool multiSpeaker = false, string supported = "", string preferred = "")
        {
            UserSettingsRetrieved(subscriptionId, settings,
                new TranscriptionServiceAccountSettingsContext { IsTranscriptionServiceEnabled = ts, IsMultiSpeakerTranscriptionEnabled = multiSpeaker },
                new NdevSrSettingsContext { SupportedNdevLanguageCodes = supported, PreferredNdevLanguageCodes = preferred });
        }
    }

    /// <summary>
    /// A timer that never runs, so advert view models do not call out.
    /// </summary>
    internal class IdleTimer : ThreadingTimerWrapper
    {
        public override void Initialize(System.Threading.TimerCallback callback) { }
        public override bool Change(int dueTime, int period) { return true; }
        public override void Dispose() { }
    }
}

namespace SpeechExec.WebDrive.Client.Activation.Tests
{
    /// <summary>
    /// The service clients' owner, counting what the controllers ask of it.
    /// </summary>
    internal class FakeAzureController : SpExec.WebDrive.Client.Controllers.AzureController
    {
        internal int Deinitialized;

        internal System.Func<string, string, SpExec.WebDrive.Client.WebDriveServer.SubscriptionListContext> Subscriptions = (email, password) => null;
        internal System.Func<string, object> Service = method => null;

        internal FakeAzureController() : base(null, null, 0) { }

        public override void DeinitializeSELiveServiceClients() { Deinitialized++; }

        public override SpExec.WebDrive.Client.WebDriveServer.SubscriptionListContext GetAssociatedSubscriptionList(string email, string password, int role)
        {
            return Subscriptions(email, password);
        }

        public override SpExec.WebDrive.Client.WebDriveServer.SELiveService GetSELiveServiceClient(string regionalServiceServerAddress, System.ServiceModel.Description.IEndpointBehavior endpointBehaviour)
        {
            return (SpExec.WebDrive.Client.WebDriveServer.SELiveService)new ServiceProxy(Service).GetTransparentProxy();
        }
    }

    /// <summary>
    /// The regional service: each call answers what the test's function gives for the operation
    /// (an exception is thrown as the call's fault).
    /// </summary>
    internal class ServiceProxy : System.Runtime.Remoting.Proxies.RealProxy
    {
        private readonly System.Func<string, object> _answer;

        internal ServiceProxy(System.Func<string, object> answer) : base(typeof(SpExec.WebDrive.Client.WebDriveServer.SELiveService))
        {
            _answer = answer;
        }

        public override System.Runtime.Remoting.Messaging.IMessage Invoke(System.Runtime.Remoting.Messaging.IMessage msg)
        {
            var call = (System.Runtime.Remoting.Messaging.IMethodCallMessage)msg;
            try
            {
                return new System.Runtime.Remoting.Messaging.ReturnMessage(_answer(call.MethodName), null, 0, call.LogicalCallContext, call);
            }
            catch (Exception e)
            {
                return new System.Runtime.Remoting.Messaging.ReturnMessage(e, call);
            }
        }
    }
}
