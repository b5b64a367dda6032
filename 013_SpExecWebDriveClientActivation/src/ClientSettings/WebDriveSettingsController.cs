using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel.Description;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.UI.Windows;
using SpExec.Common.Environment;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Activation.Configuration.Windows;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Controller for SELive App Settings' part.
    /// </summary>
    public class WebDriveSettingsController : IWebDriveSettingsController
    {
        #region Public member(s)

        /// <summary>
        /// Predefined SpeechDrive Folder Id for TODO folder
        /// </summary>
        public const string TodoFolderId = "TODO_B17EF584-2CFA-4206-9B90-CD2180F20722";

        /// <summary>
        /// Default auto-refresh period: 60 seconds.
        /// </summary>
        public const int DefaultAutoRefreshPeriodInSeconds = 60;

        /// <summary>
        /// Minimum auto-refresh period: 30 seconds.
        /// </summary>
        public const int MinimumAutoRefreshPeriodInSeconds = 30;

        /// <summary>
        /// Event which get's raised when app in intermediate state of client application.
        /// </summary>
        public event Func<bool> ChangeAccountDialogDisplayed;

        /// <summary>
        /// Event which get's raised when changing subscription id and client is in intermediate state.
        /// </summary>
        public event Action ChangeAccountDialogClosed;

        /// <summary>
        /// Event which get's raised when app already in intermediate state of client application when trying to disable webdrive.
        /// </summary>
        public event Func<bool> PreviewSwitchingOffWebDrive;

        /// <summary>
        /// Event which get's raised when app already in intermediate state.
        /// </summary>
        public event Func<bool> PreviewChangingUser;

        /// <summary>
        /// Gets the settings values
        /// </summary>
        public DSAPPSETTINGS Settings
        {
            get;
            private set;
        }

        /// <summary>
        /// Sets dependencies of controller such as main controller
        /// </summary>
        /// <param name="mainCtrl">MainController instance</param>
        public void Initialize(MainController mainCtrl)
        {
            Trace.LogEnter("WebDriveSettingsController", "Initialize");

            if (mainCtrl == null)
            {
                // The null check runs before the assignment because RegisterDependentEvents
                // dereferences the stored controller straight away.
                throw new ArgumentNullException("mainCtrl");
            }
            _SELiveMainCtrl = mainCtrl;
            RegisterDependentEvents();
        }

        /// <summary>
        /// Register dependent events
        /// </summary>
        protected virtual void RegisterDependentEvents()
        {
            Trace.LogEnter("WebDriveSettingsController", "RegisterDependentEvents");

            // Removing the handler first keeps it attached only once when Initialize is called
            // more than once.
            UnRegisterDependentEvents();

            _SELiveMainCtrl.UserSettingsRetrieved += OnSELiveMainController_UserSettingsRetrieved;
        }

        /// <summary>
        /// Unregister dependent events
        /// </summary>
        protected virtual void UnRegisterDependentEvents()
        {
            Trace.LogEnter("WebDriveSettingsController", "UnRegisterDependentEvents");

            try
            {
                _SELiveMainCtrl.UserSettingsRetrieved -= OnSELiveMainController_UserSettingsRetrieved;
            }
            catch
            {
                // Don't let it crash the application in case of problems with unregister
            }
        }

        /// <summary>
        /// Event which gets raised when SELive user's settings have been received
        /// </summary>
        public virtual event Action<SELiveClientSettingsChangedEventArgs> SELiveClientSettingsChanged;

        #endregion

        #region Private member(s)

        /// <summary>
        /// Reconciles the local folder table with the server list, then syncs the account flags and
        /// language lists, and raises one change event at most.
        /// </summary>
        private void OnSELiveMainController_UserSettingsRetrieved(Int32 subscriptionId, UserSettingsContext userSettings, TranscriptionServiceAccountSettingsContext tsSettings, NdevSrSettingsContext srSettings)
        {
            Trace.LogEnter("WebDriveSettingsController", "OnSELiveMainController_UserSettingsRetrieved", "{0}", subscriptionId);

            // Settings stays null until LoadSettings, the dialog or DeleteNonProxySettings assigns
            // it. With an empty data set, every server folder gets added below.
            if (Settings == null)
            {
                Settings = new DSAPPSETTINGS();
            }

            Boolean settingsChanged = false;

            //Remove local folders which don't exist on server any longer
            List<DSAPPSETTINGS.LIVEFOLDERSRow> foldersToBeRemoved = new List<DSAPPSETTINGS.LIVEFOLDERSRow>();
            // Rows are only collected here because removing DataTable rows while enumerating them
            // throws InvalidOperationException. Removal happens after the loop.
            foreach (DSAPPSETTINGS.LIVEFOLDERSRow localSettingsFolderRow in Settings.LIVEFOLDERS)
            {
                //'Any(...)' below is TRUE if the server (WebDrive) contains the folder: 
                // compare the sub. ID/folder ID of the current local folder against that of a list of WebDrive folders
                if (localSettingsFolderRow.SubscriptionID != subscriptionId
                    || !userSettings.FolderConfiguration.Folders.Any(row => row.FolderId == localSettingsFolderRow.FolderID))
                {
                    // The match uses subscription ID and FolderId. A local row from another
                    // subscription is removed.
                    foldersToBeRemoved.Add(localSettingsFolderRow);
                    settingsChanged = true;
                }
            }

            foldersToBeRemoved.ForEach(r => Settings.LIVEFOLDERS.RemoveLIVEFOLDERSRow(r));

            //Add or update local folders
            foreach (WebDriveFolder folder in userSettings.FolderConfiguration.Folders)
            {
                // This runs after the removals, so every remaining server folder is either
                // inserted or updated. Only an actual insert or modification counts as a change.
                AddOrUpdateResult info = Settings.LIVEFOLDERS.AddOrUpdateWebDriveFolder(subscriptionId, folder);
                if (info.FolderAdded || info.FolderModified)
                {
                    settingsChanged = true;
                }
            }

            // An absent setting reads as false, so the first sync of an account with transcription
            // enabled counts as a change.
            Boolean oldValue = Settings.APPSETTINGS.GetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", false);
            if (oldValue != tsSettings.IsTranscriptionServiceEnabled)
            {
                Settings.APPSETTINGS.SetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", tsSettings.IsTranscriptionServiceEnabled);
                // Enabling in the account also switches client-side use on. Disabling in the
                // account updates only the account flag and leaves
                // WebDrive_UseTranscriptionService as it was.
                if (tsSettings.IsTranscriptionServiceEnabled)
                {
                    Settings.APPSETTINGS.SetSettingValue("WebDrive_UseTranscriptionService", true);
                }
                settingsChanged = true;
            }

            oldValue = Settings.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false);
            if (oldValue != tsSettings.IsMultiSpeakerTranscriptionEnabled)
            {
                Settings.APPSETTINGS.SetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", tsSettings.IsMultiSpeakerTranscriptionEnabled);
                // When multi-speaker is newly enabled, the speaker count resets to 1. When it is
                // disabled, the stored count is left unchanged.
                if (tsSettings.IsMultiSpeakerTranscriptionEnabled)
                {
                    int defaultNumberOfSpeakers = 1;
                    Settings.APPSETTINGS.SetSettingValue("WebDrive_TSNumberOfSpeakers", defaultNumberOfSpeakers);
                }
                settingsChanged = true;
            }

            {
                // An absent stored value reads as an empty string, so any non-empty server list
                // counts as a change.
                var oldPref = Settings.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", string.Empty);
                var newPref = srSettings.PreferredNdevLanguageCodes;
                if (oldPref != newPref)
                {
                    Settings.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", newPref);
                    settingsChanged = true;
                }
            }

            {
                var oldSup = Settings.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", string.Empty);
                var newSup = srSettings.SupportedNdevLanguageCodes;
                if (oldSup != newSup)
                {
                    Settings.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", newSup);
                    settingsChanged = true;
                }
            }


            // A sync that changes nothing raises no event.
            if (settingsChanged)
            {
                RaiseSELiveClientSettingsChangedEvent();
            }
        }

        private void RaiseSELiveClientSettingsChangedEvent()
        {
            Trace.LogEnter("WebDriveSettingsController", "RaiseSELiveClientSettingsChangedEvent");

            // The handler is read into a local once, so an unsubscription between the null check
            // and the call cannot make it null.
            var handler = SELiveClientSettingsChanged;
            if (handler != null)
            {
                // create copies: this shields the main thread from modifications in the WebDrive thread
                var settingsCopy = (Settings == null ? null : (DSAPPSETTINGS)Settings.Copy());

                // If Settings is null, listeners receive event args carrying null.
                handler(new SELiveClientSettingsChangedEventArgs(settingsCopy));
            }
        }

        /// <summary>
        /// Show settings dialog of the client
        /// </summary>
        /// <returns>TRUE if Settings have been changed, otherwise - FALSE</returns>
        public bool ShowSettingsDialog(IntPtr parentWindowHandle, bool calledFromTranscribe)
        {
            Trace.LogEnter("WebDriveSettingsController", "ShowSettingsDialog", "{0}", calledFromTranscribe);
            // prepare configuration data: provide copy of data set to not modify original one 
            var ds = (DSAPPSETTINGS)Settings.Copy();

            var configVM = ObjectFactory.GetInstance<WebDriveConfigurationVM>(false, ds, calledFromTranscribe);
            // The view model stays registered only while the dialog is open. The finally block
            // unregisters it even if showing the window throws.
            ObjectFactory.RegisterInstance(configVM);

            try
            {
                // setup windows and it's view model
                var wdsvw = ObjectFactory.GetInstance<IWebDriveConfigurationWindow, WebDriveClientConfigurationWindow>(false, configVM);
                // When nothing subscribes, the request is allowed (true). With several
                // subscribers, only the last one's return value is used.
                configVM.ChangeAccountDialogDisplayed += () =>
                    {
                        if (ChangeAccountDialogDisplayed != null)
                        {
                            return ChangeAccountDialogDisplayed();
                        }
                        return true;
                    };

                configVM.ChangeAccountDialogClosed += () =>
                    {
                        if (ChangeAccountDialogClosed != null)
                        {
                            ChangeAccountDialogClosed();
                        }
                    };

                configVM.PreviewSwitchingOffWebDrive += () =>
                {
                    if (PreviewSwitchingOffWebDrive != null)
                    {
                        return PreviewSwitchingOffWebDrive();
                    }
                    return true;
                };

                configVM.PreviewChangingUser += () =>
                {
                    if (PreviewChangingUser != null)
                    {
                        return PreviewChangingUser();
                    }
                    return true;
                };

                // modify copy in case Ok pressed to allow comparison ds contents to original data after configuration window gets closed.
                if (wdsvw.ShowConfigurationWindow(parentWindowHandle))
                {
                    // Only OK replaces Settings with the edited copy. Cancel leaves the original
                    // data set untouched.
                    Settings = ds;

                    if (configVM.AccountAndFoldersConfigurationVM.IsUserChanged)
                    {
                        // Reset so the archive folder refresh is tracked anew for the new account.
                        this.FirstArchiveFolderRefreshCompleted = false;
                        string userName = ds.APPSETTINGS.GetSettingValue("WebDrive_AccountName", string.Empty);
                        string password = ds.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword", string.Empty);
                        // -1 is passed on when no subscription ID is stored.
                        int subscriptionId = ds.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", -1);

                        UserRole role = Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.IsAuthor ? UserRole.Author : UserRole.Transcriptionist;
                        var userAccount = new UserAccount(subscriptionId, userName, password, role);
                        var inspector = new ClientMessageInspector(userAccount);
                        var azureServicesEndpointBehavior = new ClientEndpointBehavior(inspector);

                        var currentCtrl = ObjectFactory.GetInstance<AzureController>();
                        // The service clients are rebuilt with an endpoint behavior built from the
                        // new account's name, password and role. Later calls then use that
                        // account.
                        currentCtrl.ReinitializeSELiveServiceClients(subscriptionId, azureServicesEndpointBehavior);
                    }

                    // This is raised after the clients are reinitialized, so listeners see the new
                    // settings and the new connection together.
                    RaiseSELiveClientSettingsChangedEvent();
                    return true;
                }
                //not accepted => not modified
                return false;
            }
            finally
            {
                ObjectFactory.UnregisterInstance(configVM);
            }
        }

        private DSAPPSETTINGS.LIVEFOLDERSRow[] GetRelevantFolders(WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("WebDriveSettingsController", "GetRelevantFolders");
            // The result follows the row order of LIVEFOLDERS, and callers that take index 0 rely
            // on that order.
            DSAPPSETTINGS.LIVEFOLDERSRow[] relevantFolders =
                Settings.LIVEFOLDERS.Where(folder => folder.IsRelevantFolder(folderType)).ToArray();
            return relevantFolders;
        }

        /// <summary>
        /// Gets folder the local app is pointing at (one only, even if there are many folders of the given type)
        /// </summary>
        /// <param name="folderType">The type of folder to search for in the list of relevant folders</param>
        public string GetSELiveFolderPath(WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("WebDriveSettingsController", "GetSELiveFolderPath");
            var localCacheFolderPathProvider = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>();
            var allFolderPaths = GetRelevantFolders(folderType).Select(
                folder => localCacheFolderPathProvider.GetLocalCacheDictationsFolderForSubscriptionIDFolderId(folder.SubscriptionID, folder.FolderID)
                ).ToArray();
            // Only the first matching folder is returned. An empty string means no folder of this
            // type exists.
            return (allFolderPaths == null || allFolderPaths.Length <= 0 ? string.Empty : allFolderPaths[0]);
        }

        /// <summary>
        /// Gets all folders the local app is pointing at
        /// </summary>
        /// <param name="folderType">The type of folder to search for in the list of relevant folders</param>
        public Dictionary<string, string> GetSELiveFoldersForType(WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("WebDriveSettingsController", "GetSELiveFolderPaths");
            var localCacheFolderPathProvider = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>();
            var allFolders = new Dictionary<String, String>();
            foreach (var folder in GetRelevantFolders(folderType))
            {
                // Dictionary.Add throws ArgumentException if two relevant folders share a friendly
                // name.
                allFolders.Add(folder.GetFriendlyName(),
                               localCacheFolderPathProvider.GetLocalCacheDictationsFolderForSubscriptionIDFolderId(
                                   folder.SubscriptionID,
                                   folder.FolderID)
                    );
            }
            return allFolders;
        }

        /// <summary>
        /// Gets all folders the local app is pointing at
        /// </summary>
        /// <param name="folderType">The type of folder to search for in the list of relevant folders</param>
        public List<string> GetSELiveFolderPaths(WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("WebDriveSettingsController", "GetSELiveFolderPaths");
            var localCacheFolderPathProvider = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>();
            var allFolderPaths = new List<string>();
            foreach (var folder in GetRelevantFolders(folderType))
            {
                allFolderPaths.Add(
                    localCacheFolderPathProvider.GetLocalCacheDictationsFolderForSubscriptionIDFolderId(
                        folder.SubscriptionID, 
                        folder.FolderID)
                    );
            }
            return allFolderPaths;
        }

        /// <summary>
        /// Gets folder item's visiblity in SpeechExec(for speechexec folder only)
        /// </summary>
        public Boolean GetSELiveFolderVisibility(WebDriveFolderTypes folderType)
        {
            Trace.LogEnter("WebDriveSettingsController", "GetSELiveFolderVisibility");
            // At least one folder of the type must exist; with none, indexing the empty array
            // throws IndexOutOfRangeException.
            return GetRelevantFolders(folderType)[0].IsVisible;
        }

        /// <summary>
        /// Sets folder item's visiblity in SpeechExec(for speechexec folder only)
        /// </summary>
        public void SetSELiveFolderVisibility(WebDriveFolderTypes folderType, Boolean value)
        {
            Trace.LogEnter("WebDriveSettingsController", "SetSELiveFolderVisibility", "{0}", value);
            // The same precondition applies: at least one matching folder must exist. Only the
            // first one is changed.
            GetRelevantFolders(folderType)[0].IsVisible = value;
            // The event is raised even when the value was already set.
            RaiseSELiveClientSettingsChangedEvent();
        }

        /// <summary>
        /// Changes some of SELive folder's properties
        /// </summary>
        /// <param name="folderKey">Folder key</param>
        /// <param name="changeInfo">Information about what to change</param>
        /// <param name="raiseChangedEvent">If TRUE, raise SettingsChanged event.</param>
        public void ChangeSELiveFolderProperties(SELiveFolderKey folderKey, SELiveFolderPropertiesChangeInfo changeInfo, Boolean raiseChangedEvent)
        {
            Trace.LogEnter("WebDriveSettingsController", "ChangeSELiveFolderProperties", "{0}", raiseChangedEvent);
            // The lookup uses both subscription ID and folder ID. An unknown key is ignored
            // silently, and no event is raised.
            var folder = Settings.LIVEFOLDERS.FindBySubscriptionIDFolderID(folderKey.SELiveSubscriptionID, folderKey.SELiveFolderID);
            if (folder == null)
            {
                return;
            }

            // A null property in changeInfo means leave it unchanged, which allows partial
            // updates.
            if (changeInfo.IsVisible != null)
            {
                folder.IsVisible = changeInfo.IsVisible.Value;
            }

            if (changeInfo.IsSubfoldersVisible != null)
            {
                folder.IsSubfoldersVisible = changeInfo.IsSubfoldersVisible.Value;
            }

            if (changeInfo.IsSubDictationsVisible != null)
            {
                folder.IsSubDictationsVisible = changeInfo.IsSubDictationsVisible.Value;
            }

            if (raiseChangedEvent)
            {
                RaiseSELiveClientSettingsChangedEvent();
            }
        }

        /// <summary>
        /// Changes some of folder's properties
        /// </summary>
        /// <param name="folderKey">Folder key</param>
        /// <param name="changeInfo">Information about what to change</param>
        /// <param name="raiseChangedEvent">If TRUE, raise SettingsChanged event.</param>
        public void ChangeFolderProperties(String folderKey, SELiveFolderPropertiesChangeInfo changeInfo, Boolean raiseChangedEvent)
        {
            Trace.LogEnter("WebDriveSettingsController", "ChangeFolderProperties", "{0}, {1}", folderKey, raiseChangedEvent);
            // This changes the FOLDERS table, keyed by string ID, not LIVEFOLDERS.
            var folder = Settings.FOLDERS.FindByID(folderKey);
            if (folder == null)
            {
                return;
            }

            if (changeInfo.IsVisible != null)
            {
                folder.IsVisible = changeInfo.IsVisible.Value;
            }

            if (changeInfo.IsSubfoldersVisible != null)
            {
                folder.IsSubfoldersVisible = changeInfo.IsSubfoldersVisible.Value;
            }

            if (changeInfo.IsSubDictationsVisible != null)
            {
                folder.IsSubDictationsVisible = changeInfo.IsSubDictationsVisible.Value;
            }

            // A null name leaves the name unchanged, while an empty string is stored as is.
            if (changeInfo.FriendlyName != null)
            {
                folder.FriendlyName = changeInfo.FriendlyName;
            }

            if (raiseChangedEvent)
            {
                RaiseSELiveClientSettingsChangedEvent();
            }
        }

        /// <summary>
        /// Changes subscription name & encrypted blob password
        /// </summary>
        /// <param name="subscriptionName">Subscription name</param>
        /// <param name="encryptedBlobPassword">Blob password</param>
        public void ChangeSubscriptionNameAndBlobPassword(String subscriptionName, String encryptedBlobPassword)
        {
            Trace.LogEnter("WebDriveSettingsController", "ChangeSubscriptionName", "subscriptionName = {0}", subscriptionName);

            // Both values are stored as given, with no null check.
            Settings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionName", subscriptionName);

            Settings.APPSETTINGS.SetSettingValue("WebDrive_BlobPassword", encryptedBlobPassword);
            RaiseSELiveClientSettingsChangedEvent();
        }

        /// <summary>
        /// Loads the settings from file
        /// </summary>
        public void LoadSettings(DSAPPSETTINGS appSettingsDS)
        {
            Trace.LogEnter("WebDriveSettingsController", "LoadSettings");
            if (ApplicationInfo.I.Level == ApplicationLevel.Client
                && ApplicationInfo.I.Role == SpExec.Common.Environment.Role.Typist)
            {
                // NOTE: This code has only effect in case of Client has Typist role.
                // We can do further work only if local TODO folder is actually available.
                // Here we ensure that TODO folder is available in local storage.
                DSAPPSETTINGS.FOLDERSRow foldersRow = appSettingsDS.FOLDERS.FindByID(TodoFolderId.ToUpper());
                // The constant is already upper case, so the upper-cased lookup key and the
                // inserted ID are the same string.
                if (foldersRow == null)
                {
                    appSettingsDS.FOLDERS.AddFOLDERSRow(
                        string.Empty,
                        TodoFolderId,
                        WebDriveFolderTypes.Todo.ToString(),
                        SpExec.WebDrive.Client.Properties.Resources.WebDriveFolder_FriendlyName_Todo,
                        true,
                        false,
                        false);
                    appSettingsDS.AcceptChanges();
                }
            }

            // The caller's data set becomes Settings by reference, so later edits through either
            // side are shared.
            Settings = appSettingsDS;
            RaiseSELiveClientSettingsChangedEvent();
        }

        /// <summary>
        /// Removes all settings, except proxy settings
        /// </summary>
        public void DeleteNonProxySettings()
        {
            Trace.LogEnter("WebDriveSettingsController", "DeleteNonProxySettings");
            var settings = new DSAPPSETTINGS();
            // Only IDs listed in ProxySettings survive. Any that are not stored yet are simply
            // skipped.
            foreach (var settingId in WebDriveSettingIds.ProxySettings)
            {
                var sourceRow = Settings.APPSETTINGS.FindByID(settingId);
                if (sourceRow != null)
                {
                    settings.APPSETTINGS.AddAPPSETTINGSRow(sourceRow.SettingVersion, sourceRow.ID,
                                                   sourceRow.Value);
                }
            }
            // Settings is replaced before the service clients are torn down, and the event fires
            // last with the reduced settings.
            Settings = settings;
            var currentCtrl = ObjectFactory.GetInstance<AzureController>();
            currentCtrl.DeinitializeSELiveServiceClients();
            RaiseSELiveClientSettingsChangedEvent();
        }

        /// <summary>
        /// true if WebDrive enabled in client.
        /// </summary>
        public virtual bool IsWebDriveEnabled
        {
            get
            {
                // Until settings are assigned, every feature flag below reads as false.
                if (Settings == null)
                {
                    return false;
                }
                // An absent setting reads as false, so WebDrive stays disabled until it is stored
                // explicitly.
                return Settings.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false);
            }
        }

        /// <summary>
        /// true if Transcription service enabled in client.
        /// </summary>
        public virtual bool IsTranscriptionServiceEnabled
        {
            get
            {
                if (Settings == null)
                {
                    return false;
                }
                return Settings.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false);
            }
        }


        public virtual bool IsMultiSpeakersTranscriptionAvailable
        {
            get
            {
                if (Settings == null)
                {
                    return false;
                }
                return Settings.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false);
            }
        }

        public virtual bool IsVoiceRecognitionEnabled
        {
            get
            {
                if (Settings == null)
                {
                    return false;
                }

                return Settings.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false);
            }
        }

        public virtual bool IsAutoRefreshArchiveFolderEnabled
        {
            get
            {
                if (Settings == null)
                {
                    return false;
                }
                return
                    Settings.APPSETTINGS.GetSettingValue(
                        "WebDrive_IsAutoRefreshArchiveFolderEnabled",
                        false);
            }
        }

        public virtual uint GetSpeechDriveFolderRefreshIntervalSecondsFromRegistry()
        {
            Trace.LogEnter("WebDriveSettingsController", "GetSpeechDriveFolderRefreshIntervalSecondsFromRegistry");

            // The value is read from the current user's hive only.
            using (var regKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Zentevik Speech\SpeechExec\SpeechDrive"))
            {
                var valueObj = regKey.GetValue("SpeechDriveFolderRefreshIntervalSeconds");
                if (valueObj == null)
                {
                    throw new NullReferenceException();
                }

                // A negative or out-of-range stored value makes Convert.ToUInt32 throw
                // OverflowException.
                var value = Convert.ToUInt32(valueObj);
                // The interval is raised to at least 3 seconds, so a stored 1 gives 3 and a stored
                // 45 gives 45.
                return Math.Max(value, 3u);
            }
        }

        private MainController _SELiveMainCtrl;

        /// <summary>
        /// This is set back to false whenever the dialog accepts a user change.
        /// </summary>
        public bool FirstArchiveFolderRefreshCompleted { get; set; }

        #endregion
    }
}
