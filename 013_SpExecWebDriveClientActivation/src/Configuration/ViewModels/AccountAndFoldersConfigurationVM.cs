/*
 * Edits the WebDrive part of the application settings: it reads a DSAPPSETTINGS dataset into
 * bindable properties and folder lists, and writes them back when Save is called. Construction
 * runs Initialize, which builds the pending-folder view and the proxy before Load fills FolderList
 * and, in transcribe mode, the pending-folder drop-down from LIVEFOLDERS and FOLDERS. Choosing a
 * pending folder updates the proxy and reruns validation, which flags a missing choice when
 * WebDrive is on in transcribe mode. ChangeAccount saves the current edits, runs the configuration
 * wizard modally, copies its account settings and live folders into the model, and reloads.
 */
namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels {
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
    using SpExec.Core.UI.Wpf.Windows;
    using SpExec.Core.UI.Wpf.Mvvm.Foundation;
    using System.ComponentModel;
    using SpExec.WebDrive.Client.Activation.ClientSettings;
    using System.Windows.Forms;
    using SpExec.WebDrive.Client.Activation.Configuration.Windows;
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Common;
    using SpExec.Common.Environment;
    using SpExec.Core.UI.Wpf.Mvvm.Validation;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Activation.ViewModels;
    using SpExec.WebDrive.Client.WebDriveServer;
    using SpExec.WebDrive.Client.Activation.Windows;
    using System.Windows.Threading;
    using SpExec.WebDrive.Client.Properties;

    public class AccountAndFoldersConfigurationVM : ValidationObservableObject {
        /// <summary>
        /// One key serves both the warning and the error for a missing pending folder, so
        /// validation clears one before it sets the other and only one is ever active.
        /// </summary>
        private const string TranscribePendingFolderEmptyErrorId = "TranscribePendingFolderEmptyErrorId";

        DSAPPSETTINGS _Model;
        /// <summary>
        /// Read once in Initialize and not refreshed by Load or Save, so IsSwitchingOffWebDrive
        /// compares against the value the dialog opened with.
        /// </summary>
        bool _UseWebDriveOriginalValue;
        bool _UseWebDrive;
        string _CurrentUserEmail;
        string _CurrentAccountName;
        /// <summary>
        /// The event args are built once per class and reused for every notification of their
        /// property.
        /// </summary>
        static readonly PropertyChangedEventArgs __CurrentAccountNameChangedArgs = ObservableObject.CreateArgs<AccountAndFoldersConfigurationVM>(_ => _.CurrentAccountName);
        static readonly PropertyChangedEventArgs _CurrentUserEmailChangedArgs = ObservableObject.CreateArgs<AccountAndFoldersConfigurationVM>(_ => _.CurrentUserEmail);
        static readonly PropertyChangedEventArgs   _UseWebDriveChangedArgs = ObservableObject.CreateArgs<AccountAndFoldersConfigurationVM>(_ => _.UseWebDrive);
        TranscribePendingFolderProxyVM _TranscribePendingFolderProxy;

        /// <summary>
        /// A multicast Func returns only the last subscriber's result, so with several handlers
        /// only the last one decides.
        /// </summary>
        public event Func<bool> PreviewChangingUser;
        public event Action UserChanged;
        public event Func<bool> ChangeAccountDialogDisplayed;
        public event Action ChangeAccountDialogClosed;

        public AccountAndFoldersConfigurationVM(DSAPPSETTINGS model, bool isTranscribe) {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "AccountAndFoldersConfigurationVM");
            _Model = model;
            IsTranscribe = isTranscribe;
            // True only for an Enterprise installation whose role is Author, independent of the
            // isTranscribe argument.
            IsDictate = ApplicationInfo.I.Level == ApplicationLevel.Enterprise && ApplicationInfo.I.Role == Role.Author;
            // Initialize is virtual and runs from the constructor, so an override runs before any
            // derived constructor body.
            Initialize();
        }

        protected virtual void Initialize() {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Initialize");
            InitializeCommands();
            // The collection and its default view must exist before Load, because SetUseWebDrive
            // validates through PendingFolderList.CurrentItem and Load selects through the same
            // view.
            PendingFolderVMList = new ObservableCollection<FolderVM>();
            PendingFolderList = System.Windows.Data.CollectionViewSource.GetDefaultView(PendingFolderVMList);
            // The handler is attached before Load, so the MoveCurrentTo in Load reaches
            // SelectedPendingFolderChanged and sets the proxy's folder.
            PendingFolderList.CurrentChanged += (_1, _2) => SelectedPendingFolderChanged();
            // Created before Load because transcribe mode adds this single instance to FolderList
            // on every load.
            _TranscribePendingFolderProxy = TranscribePendingFolderProxyVM.CreatePendingFolderForTranscribe();
            FolderList = new ObservableCollection<IFolderVM>();
            _UseWebDriveOriginalValue = _Model.APPSETTINGS.GetSettingValue<bool>("WebDrive_UseWebDrive", false);
            Load();
            // Reruns validation once the pending-folder selection from settings is in place.
            ValidateSelectedTranscribePendingFolder();
        }

        public Boolean IsTranscribe { get; private set; }

        public Boolean IsDictate { get; private set; }

        public String AutoRefreshArchiveFolderText {
            get {
                if(!IsTranscribe) {
                    return Resources.WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheck;
                }
                return Resources.WebDriveConfiguration_AccountAndFoldersPage_AutoRefreshArchiveFolderCheckInTranscribe;
            }
        }

        void InitializeCommands() {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "InitializeCommands");
            ChangeAccountCommand = new RelayCommand<IWindow>(ChangeAccount);
        }

        void Load() {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Load");
            // Both lists are emptied so that a reload after an account change does not keep
            // folders of the previous account.
            PendingFolderVMList.Clear();
            FolderList.Clear();

            // Called directly rather than through the UseWebDrive setter, so PropertyChanged and
            // validation run even when the stored value equals the current one.
            SetUseWebDrive(_Model.APPSETTINGS.GetSettingValue<Boolean>("WebDrive_UseWebDrive", false));
            CurrentAccountName = _Model.APPSETTINGS.GetSettingValue<String>("WebDrive_SubscriptionName", String.Empty);
            CurrentUserEmail = _Model.APPSETTINGS.GetSettingValue<String>("WebDrive_AccountName", String.Empty);
            AutoRefreshIntervalSeconds = _Model.APPSETTINGS.GetSettingValue<Int32>("WebDrive_AutoRefreshIntervalSeconds", WebDriveSettingsController.DefaultAutoRefreshPeriodInSeconds);
            // A stored interval below MinimumAutoRefreshPeriodInSeconds is raised to that minimum;
            // larger values pass unchanged. The setter itself does not clamp.
            AutoRefreshIntervalSeconds = Math.Max(AutoRefreshIntervalSeconds, WebDriveSettingsController.MinimumAutoRefreshPeriodInSeconds);
            IsAutoRefreshArchiveFolderEnabled = _Model.APPSETTINGS.GetSettingValue<Boolean>("WebDrive_IsAutoRefreshArchiveFolderEnabled", false);

            IEnumerable<IFolderVM> folderList = null;
            
            if (IsTranscribe) {
                // Pending folders are excluded here because they go into the pending folder drop down
                // instead. A folder therefore appears in only one of the two lists.
                IEnumerable<IFolderVM> pendingFoldersOwned = _Model.LIVEFOLDERS.Where(folder => folder.FolderTypeForCurrentUser != (int)WebDriveFolderTypes.Pending && folder.IsValidFolderTypeForProduct()).Select(folder => FolderVM.CreateFromLIVEFOLDERSRow(folder));

                // The "pending folder used for transcribe" proxy only has to show in the UI; it must NOT be saved into the SEAccountLiveFolder table.
                folderList = pendingFoldersOwned.Union(new TranscribePendingFolderProxyVM[] { _TranscribePendingFolderProxy }).Cast<IFolderVM>().OrderBy(folder => folder.FolderTypeName).ThenBy(folder => folder.FriendlyName);

                // Only Pending folders the current user does not own can be chosen as the pending
                // folder.
                foreach(FolderVM folder in _Model.LIVEFOLDERS.Where(folder => folder.IsOwnedByCurrentUser == false && folder.FolderTypeForCurrentUser == (int)WebDriveFolderTypes.Pending).OrderBy(folder => folder.GetFriendlyName()).Select(folder => FolderVM.CreateFromLIVEFOLDERSRow(folder))) {
                    PendingFolderVMList.Add(folder);
                }

                //Select folder here based on the pending folder in appsettings
                Dictionary<Int32, Guid> pendingFolderSetting = _Model.APPSETTINGS.GetSettingDictionary("WebDrive_TranscribePendingFolder");
                if(pendingFolderSetting != null) {
                    if(pendingFolderSetting.Count != 1) {
                        // The setting holds exactly one subscription id to folder id pair; a null
                        // dictionary means nothing was saved, while any other count stops the load
                        // with this exception.
                        throw new InvalidOperationException("invalid format of WebDriveSettingIds.TranscribePendingFolder");
                    }
                    Int32 subscriptionId = pendingFolderSetting.Keys.First();
                    Guid folderId = pendingFolderSetting.Values.First();
                    // SingleOrDefault yields null when the saved folder is no longer in the list
                    // and throws if two entries share the same subscription and folder id.
                    FolderVM folderToSelect = PendingFolderVMList.SingleOrDefault(f => f.SubscriptionId == subscriptionId && f.FolderId == folderId);
                    PendingFolderList.MoveCurrentTo(folderToSelect);
                }
            } else {
                // Outside transcribe mode Pending folders stay in the main list, and no drop-down
                // entries are built.
                folderList = _Model.LIVEFOLDERS.Where(folder => folder.IsValidFolderTypeForProduct()).OrderBy(folder => folder.GetFolderTypeName()).ThenBy(folder => folder.GetFriendlyName()).Select(folder => FolderVM.CreateFromLIVEFOLDERSRow(folder));
            }

            foreach(IFolderVM folder in folderList) {
                FolderList.Add(folder);
            }

            // A client typist also sees the local folders (the TODO folder LoadSettings adds). They
            // are appended after the sorted cloud folders, in table order.
            if ( ApplicationInfo.I.Role == Role.Typist && ApplicationInfo.I.Level == ApplicationLevel.Client ) {
                // This runs after either branch, so the local folders follow the cloud folders in
                // both modes.
                folderList = _Model.FOLDERS.Select(folder => TodoFolderVM.CreateFromFOLDERSRow(folder));
                foreach(IFolderVM folder in folderList) {
                    FolderList.Add(folder);
                }
            }
        }

        void SetUseWebDrive(Boolean useWebDrive) {
            // The field is set before validation because ValidateSelectedTranscribePendingFolder
            // reads UseWebDrive.
            _UseWebDrive = useWebDrive;
            RaisePropertyChanged(_UseWebDriveChangedArgs);
            ValidateSelectedTranscribePendingFolder();
        }

        public virtual void Save() {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "Save");
            // CurrentAccountName is not written here; the subscription name changes only through
            // the wizard result in ChangeAccount.
            _Model.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", UseWebDrive);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountName", CurrentUserEmail);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_AutoRefreshIntervalSeconds", AutoRefreshIntervalSeconds);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_IsAutoRefreshArchiveFolderEnabled", IsAutoRefreshArchiveFolderEnabled);
            
            if(IsTranscribe) {
                // Save selected pending folder id in to settings
                FolderVM pendingFolder = PendingFolderList.CurrentItem as FolderVM;
                // With no folder selected the previously stored pending-folder setting is left as
                // it was.
                if(pendingFolder != null) {
                    _Model.APPSETTINGS.SetSettingDictionary("WebDrive_TranscribePendingFolder", pendingFolder.SubscriptionId, pendingFolder.FolderId);
                }
                SaveIFolderVMList(FolderList);
                // The drop-down folders are saved separately because Load keeps them out of
                // FolderList.
                SaveIFolderVMList(PendingFolderVMList);
            } else {
                SaveIFolderVMList(FolderList);
            }
        }

        void SaveIFolderVMList(IEnumerable<IFolderVM> folderList) {
            foreach(FolderVM seLiveFolderToSave in folderList.OfType<FolderVM>()) {
                // Rows are matched on subscription id and folder id together; a folder with no
                // matching row is skipped silently, and a duplicate match makes SingleOrDefault
                // throw.
                DSAPPSETTINGS.LIVEFOLDERSRow row = _Model.LIVEFOLDERS.SingleOrDefault(f => f.SubscriptionID == seLiveFolderToSave.SubscriptionId && f.FolderID == seLiveFolderToSave.FolderId);
                if(row != null) {
                    row.SetFromFolderVM(seLiveFolderToSave);
                }
            }

            foreach(TodoFolderVM localFolderToSave in folderList.OfType<TodoFolderVM>()) {
                DSAPPSETTINGS.FOLDERSRow row = _Model.FOLDERS.SingleOrDefault(f => f.ID == localFolderToSave.ID);
                if(row != null) {
                    row.SetFromFolderVM(localFolderToSave);
                }
            }
        }

        public virtual Boolean UseWebDrive {
            get { return _UseWebDrive; }
            set {
                if(_UseWebDrive != value) {
                    SetUseWebDrive(value);
                }
            }
        }

        public virtual Boolean IsSwitchingOffWebDrive {
            // True only when WebDrive was on when the dialog opened and is now off.
            get { return _UseWebDriveOriginalValue == true && _UseWebDrive == false; }
        }

        public virtual String CurrentUserEmail {
            get { return _CurrentUserEmail; }
            set {
                if(_CurrentUserEmail != value) {
                    _CurrentUserEmail = value;
                    RaisePropertyChanged(_CurrentUserEmailChangedArgs);
                }
            }
        }

        public virtual String CurrentAccountName {
            get { return _CurrentAccountName; }
            set {
                if(_CurrentAccountName != value) {
                    // An empty or null value is replaced with the default subscription name in
                    // brackets. The change check compares the raw value, so assigning an empty
                    // value again still reassigns and raises PropertyChanged.
                    _CurrentAccountName = String.IsNullOrEmpty(value) ? "[" + Resources.DefaultSubscriptionName + "]" : value;
                    RaisePropertyChanged(__CurrentAccountNameChangedArgs);
                }
            }
        }

        /// <summary>
        /// Set to true by ChangeAccount only after the wizard returns new settings; nothing in this
        /// class resets it.
        /// </summary>
        public virtual Boolean IsUserChanged { get; internal set; }

        #region ChangeAccount

        public RelayCommand<IWindow> ChangeAccountCommand { get; private set; }

        void ChangeAccount(IWindow parent) {
            Trace.LogEnter("AccountAndFoldersConfigurationVM", "ChangeAccount");
            try {
                // The account scanner stays stopped while the dialog runs; the finally block
                // restarts it on every exit, including the early return and exceptions.
                AccountScanner.I.StopIfRunning();

                // A subscriber returning false cancels the account change before anything is
                // saved; the finally block still runs.
                if(ChangeAccountDialogDisplayed != null && ChangeAccountDialogDisplayed() == false)
                    return;

                // Save the main configuration UI into the model before it is replaced by sub-dialog configuration UI
                Save();

                // The wizard opens with the role matching the application, the current email and
                // the stored password, and uses the Dispatcher property, which callers set
                // beforehand.
                ConfigurationWizardVM configurationWizardVM = ObjectFactory.GetInstance<ConfigurationWizardVM>(false,
                    Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.AppType.I.IsAuthor ? UserRole.Author : UserRole.Transcriptionist, // next dialog opens with role according to app
                    CurrentUserEmail, // next dialog opens with account currently selected
                    _Model.APPSETTINGS.GetSettingValue<String>("WebDrive_AccountPassword", String.Empty), // next dialog opens with password for current account
                    Dispatcher);

                // With no subscriber the wizard may change the user; otherwise the subscriber's
                // answer is passed through.
                configurationWizardVM.PreviewChangingUser += () => PreviewChangingUser == null || PreviewChangingUser();

                IWebDriveConfigurationWizard wndConfigurationWizard = ObjectFactory.GetInstance<IWebDriveConfigurationWizard, WndConfigurationWizard>(false, configurationWizardVM);

                // blocks until sub-dialog configuration UI is done
                wndConfigurationWizard.ShowConfigurationWizard(parent.Handle);

                DSAPPSETTINGS newWebDriveSettings = configurationWizardVM.WebDriveSettings;
                // if WebDriveSettings is null, user cancelled wizard and don't want to do anything
                if(newWebDriveSettings != null) {
                    // Each listed key is copied from the wizard's settings, with the given default
                    // when the wizard has no value for it.
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionName", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_SubscriptionName", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountName", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_AccountName", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_AccountPassword", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_AccountPassword", ""));
                    _Model.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", newWebDriveSettings.APPSETTINGS.GetSettingValue<Int32>("WebDrive_SubscriptionId", -1));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_BlobPassword", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_BlobPassword", ""));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_UseTranscriptionService", newWebDriveSettings.APPSETTINGS.GetSettingValue<bool>("WebDrive_UseTranscriptionService", false));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", newWebDriveSettings.APPSETTINGS.GetSettingValue<bool>("WebDrive_TranscriptionServiceEnabledInAccount", false));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", newWebDriveSettings.APPSETTINGS.GetSettingValue<bool>("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_TSNumberOfSpeakers", newWebDriveSettings.APPSETTINGS.GetSettingValue<Int32>("WebDrive_TSNumberOfSpeakers", 0));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_UseVoiceRecognition", newWebDriveSettings.APPSETTINGS.GetSettingValue<bool>("WebDrive_UseVoiceRecognition", false));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_VoiceRecognitionSupportedLanguages", ""));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_VoiceRecognitionPreferredLanguages", ""));
                _Model.APPSETTINGS.SetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", newWebDriveSettings.APPSETTINGS.GetSettingValue<String>("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK"));

                    // The live folders are replaced wholesale; each row is rebuilt in this model's
                    // table from the wizard row's values, since a DataRow cannot belong to two
                    // tables.
                    _Model.LIVEFOLDERS.Clear();
                    foreach (var newWebDriveSettingsLIVEFOLDERSRow in newWebDriveSettings.LIVEFOLDERS) {
                        var lIVEFOLDERSRow = _Model.LIVEFOLDERS.NewLIVEFOLDERSRow();
                        lIVEFOLDERSRow.ItemArray = newWebDriveSettingsLIVEFOLDERSRow.ItemArray;
                        _Model.LIVEFOLDERS.AddLIVEFOLDERSRow(lIVEFOLDERSRow);
                    }
                    // Commits all pending changes in the dataset, including those from the Save
                    // call above and these copies.
                    _Model.AcceptChanges();

                    // Rebuilds both folder lists and all properties from the updated model.
                    Load();
                    // Checks again now that Load has restored the pending-folder selection for the
                    // new account.
                    ValidateSelectedTranscribePendingFolder();
                    IsUserChanged = true;
                    // The warning appears only when an Owner window has been assigned.
                    if(Owner != null && configurationWizardVM.IsAccountSuspended) {
                        Owner.ShowWarning(Resources.WarningChangeToSuspendedUser);
                    }
                    if(UserChanged != null) UserChanged();
                }
            } finally {
                AccountScanner.I.StartIfNeeded();

                if(ChangeAccountDialogClosed!=null) {
                    ChangeAccountDialogClosed();
                }
            }
        }

        #endregion

        #region Pending folder for transcribe drop down

        public ICollectionView PendingFolderList { get; private set; }

        ObservableCollection<FolderVM> PendingFolderVMList { get; set; }

        void SelectedPendingFolderChanged() {
            FolderVM selectedFolder = PendingFolderList.CurrentItem as FolderVM;
            // The proxy shown in FolderList follows the drop-down selection, and is set to null
            // when nothing is selected.
            _TranscribePendingFolderProxy.FolderVM = selectedFolder;
            ValidateSelectedTranscribePendingFolder();
        }

        /// if UseWebDrive is true in transcribe mode then a pending folder should be selected
        void ValidateSelectedTranscribePendingFolder() {
            FolderVM selectedFolder = PendingFolderList.CurrentItem as FolderVM;

            // The rule applies only when WebDrive is on in transcribe mode with no folder
            // selected; every other combination clears both messages.
            if((this.UseWebDrive == true) && this.IsTranscribe == true && selectedFolder == null) {
                // An empty drop-down only warns, because the user has nothing to choose; a
                // non-empty one with no choice is an error.
                if(PendingFolderList == null || PendingFolderList.IsEmpty == true) {
                    base.ClearError(TranscribePendingFolderEmptyErrorId);
                    base.SetWarning(TranscribePendingFolderEmptyErrorId, Resources.WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError);
                } else {
                    base.ClearWarning(TranscribePendingFolderEmptyErrorId);
                    base.SetError(TranscribePendingFolderEmptyErrorId, Resources.WebDriveConfiguration_AccountAndFoldersPage_TranscribeFolderNotSpecifiedError);
                }
            } else {
                base.ClearWarning(TranscribePendingFolderEmptyErrorId);
                base.ClearError(TranscribePendingFolderEmptyErrorId);
            }
        }

        #endregion

        public ObservableCollection<IFolderVM> FolderList { get; private set; }

        /// <summary>
        /// Optional; ChangeAccount shows its suspended-account warning only when this is set.
        /// </summary>
        public IWebDriveConfigurationWindow Owner { get; set; }

        public Dispatcher Dispatcher { get; set; }

        /// <summary>
        /// A plain property with no change notification; Load and Save read and write it, and
        /// clamping happens only in Load.
        /// </summary>
        public Int32 AutoRefreshIntervalSeconds { get; set; }

        public Boolean IsAutoRefreshArchiveFolderEnabled { get; set; }
    }
}
