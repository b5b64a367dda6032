/*
 * Drives a multi-page setup wizard that signs a user into a WebDrive account, then collects
 * transcription and voice-recognition choices and returns them as a settings data set. Sign-in is
 * either a login with an existing user, where the wizard starts on the change-user page, or an
 * activation id. Page view models are created on first visit by the CurrentPage setter and cached
 * per page. Both account pages report completion through OnAccountUpdateFinished, which builds the
 * transcription and voice-recognition page models from the account settings and moves on. Next on
 * the last page marks the wizard finished and closes the window, after which the caller reads
 * WebDriveSettings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Threading;

using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.Core.UI.Wpf.Windows;
using SpExec.WebDrive.Client.Activation.Enums;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using DSAPPSETTINGS = SpExec.WebDrive.Client.Activation.ClientSettings.DSAPPSETTINGS;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    public class ConfigurationWizardVM : ObservableObject, IDisposable
    {
        /// <summary>
        /// Key is a ConfigurationWizardPages, Value is a View Model for this page
        /// </summary>
        private readonly Dictionary<ConfigurationWizardPages, INotifyPropertyChanged> _pagesViewModel;

        /// <summary>
        /// Page models kept as fields so the wizard can read their state. The first two are created
        /// by the CurrentPage setter, the last two by OnAccountUpdateFinished.
        /// </summary>
        private ActivationVM _activationVM;
        private ChangeUserVM _changeUserVM;
        private TranscriptionServicePageVM _transcriptionServicePageVM;
        private VoiceRecognitionPageVM _voiceRecognitionPageVM;
        
        /// <summary>
        /// Changed only through the CurrentPage setter, which raises the notification that drives
        /// the dependent properties and commands.
        /// </summary>
        private ConfigurationWizardPages _currentPage;

        /// <summary>
        /// Read once in each constructor from the configuration helper and copied into every
        /// activation or change-user page model created later.
        /// </summary>
        private int _connectionTimeOut;

        /// <summary>
        /// Set only by Next on the voice-recognition page; until then WebDriveSettings returns
        /// null.
        /// </summary>
        private bool _isFinished;

        /// <summary>
        /// Handed to the page models and to the command listeners, so CanExecute is re-evaluated on
        /// this dispatcher.
        /// </summary>
        private Dispatcher _dispatcher;

        #region public Properties

        /// <summary>
        /// Set only by the activation constructor; the change-user constructor leaves it 0 and
        /// ActivationId empty.
        /// </summary>
        public int AccountId { get; private set; }

        public Guid ActivationId { get; private set; }

        /// <summary>
        /// Passed to every activation and change-user page model this wizard creates.
        /// </summary>
        public UserRole UserRole { get; private set; }

        public int HelpId
        {
            get
            {
                // Only the change-user page maps to the account-change help topic; every other
                // page, including transcription and voice recognition, uses the activation topic.
                if (CurrentPage == ConfigurationWizardPages.ChangeUser) { return WebDriveHelpIDs.WebDriveChangeAccount; }

                return WebDriveHelpIDs.WebDriveActivation;
            }
        }

        public ConfigurationWizardPages CurrentPage
        {
            get { return _currentPage; }
            // Internal, so only the wizard and its page callbacks move between pages. The first
            // visit to a page creates and caches its model; later visits reuse the cached entry
            // without touching the fields.
            internal set
            {
                if (!_pagesViewModel.ContainsKey(value))
                {
                    switch (value)
                    {
                        case ConfigurationWizardPages.Welcome:
                            var welcomePageVM = ObjectFactory.GetInstance<WelcomePageVM>();
                            // Lets the welcome page jump to whatever page it requests by going
                            // back through this setter.
                            welcomePageVM.ActivationPageRequested += (page) => CurrentPage = page;

                            _pagesViewModel[value] = welcomePageVM;
                            break;
                        case ConfigurationWizardPages.Activation:
                            // With a known id (activation constructor) the model gets account and
                            // id and starts validating at once. With an empty id the user enters
                            // it, which is the path reached from Welcome.
                            if (ActivationId != Guid.Empty)
                            {
                                _activationVM = ObjectFactory.GetInstance<ActivationVM>(false, AccountId, ActivationId, UserRole, _dispatcher);
                                _activationVM.ValidateActivationId();
                            }
                            else
                            {
                                _activationVM = ObjectFactory.GetInstance<ActivationVM>(false, UserRole, _dispatcher);
                            }
                            _activationVM.ConnectionTimeOut = _connectionTimeOut;
                            // Activation completion continues the wizard in
                            // OnAccountUpdateFinished; Next does nothing on this page.
                            _activationVM.ActivationFinished += OnAccountUpdateFinished;

                            _pagesViewModel[value] = _activationVM;
                            break;
                        case ConfigurationWizardPages.ChangeUser:
                            _changeUserVM = ObjectFactory.GetInstance<ChangeUserVM>(false, UserRole, _dispatcher);
                            _changeUserVM.ConnectionTimeOut = _connectionTimeOut;
                            // Forwards the page's veto question to the wizard's own event, and
                            // with no subscriber the change is allowed. With several subscribers
                            // only the last one's return value counts, as for any multicast
                            // delegate.
                            _changeUserVM.PreviewChangingUser += () => PreviewChangingUser == null || PreviewChangingUser();
                            _changeUserVM.ChangeUserFinished += OnAccountUpdateFinished;

                            _pagesViewModel[value] = _changeUserVM;
                            break;
                        case ConfigurationWizardPages.TranscriptionService:
                            // These two pages get the models that OnAccountUpdateFinished built;
                            // that method is what moves from the account pages to
                            // TranscriptionService.
                            _pagesViewModel[value] = _transcriptionServicePageVM;
                            break;
                        case ConfigurationWizardPages.VoiceRecognition:
                            _pagesViewModel[value] = _voiceRecognitionPageVM;
                            break;
                    }
                }

                // Raised only on an actual change; the notification also raises the derived
                // properties registered in AddCurrentPagePropertyDependencies.
                if (_currentPage != value) {
                    _currentPage = value;
                    RaisePropertyChanged(_CurrentPageChangedArgs);
                }
            }
        }
        /// <summary>
        /// One cached args instance is reused for every CurrentPage notification.
        /// </summary>
        private static readonly PropertyChangedEventArgs _CurrentPageChangedArgs = CreateArgs<ConfigurationWizardVM>(o => o.CurrentPage);

        public INotifyPropertyChanged CurrentPageVM
        {
            // Looks up the cached page model; for each page handled by the setter's switch, an
            // entry exists before CurrentPage changes to it.
            get { return _pagesViewModel[CurrentPage]; }
        }

        public virtual bool IsFinishStep { get { return CurrentPage == ConfigurationWizardPages.VoiceRecognition; } }
        public virtual bool IsNextEnabled
        {
            get
            {
                // Welcome and Activation have no Next step, so Next stays disabled there.
                switch (CurrentPage)
                {
                    case ConfigurationWizardPages.Welcome:
                    case ConfigurationWizardPages.Activation:
                        return false;
                    case ConfigurationWizardPages.ChangeUser:
                        // True in two states that match Next's two branches: credentials entered
                        // but not logged in (Next logs in), or logged in with an account chosen
                        // and folders not being fetched (Next fetches folders). Example: logged in
                        // with no account selected gives false until IsAccountSelected is raised.
                        return _changeUserVM.IsPasswordValidAndNotCheckingUserCredentialsAndNotLoggedIn ||
                               (_changeUserVM.IsLoggedInAndNotGettingUserWebDriveFolders && _changeUserVM.IsAccountSelected);
                    case ConfigurationWizardPages.TranscriptionService:
                    case ConfigurationWizardPages.VoiceRecognition:
                        // At least after entering correct credentials and clicking "Next"
                        // we cannot disable this button so
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsNextVisible
        {
            get
            {
                // Hidden on the first two pages, where progress comes from the page itself: the
                // welcome request or the activation result.
                switch (CurrentPage)
                {
                    case ConfigurationWizardPages.Welcome:
                    case ConfigurationWizardPages.Activation:
                        return false;
                    case ConfigurationWizardPages.ChangeUser:
                    case ConfigurationWizardPages.TranscriptionService:
                    case ConfigurationWizardPages.VoiceRecognition:
                        return true;
                    default:
                        return false;
                }
            }
        }

        public bool IsBackVisible
        {
            get
            {
                switch (CurrentPage)
                {
                    case ConfigurationWizardPages.Welcome:
                        return false;
                    case ConfigurationWizardPages.Activation:
                        // Back from activation shows only when no id was passed in, so an
                        // activation started with an id cannot return to Welcome.
                        return ActivationId == Guid.Empty;
                    case ConfigurationWizardPages.ChangeUser:
                        // ChangeUser and TranscriptionService show no Back, although Back() itself
                        // handles ChangeUser.
                        return false;
                    case ConfigurationWizardPages.TranscriptionService:
                        return false;
                    case ConfigurationWizardPages.VoiceRecognition:
                        return true;
                    default:
                        return false;
                }
            }
        }

        /// <summary>
        /// Close appears only on the last page, together with the finish step.
        /// </summary>
        public bool IsCloseVisible { get { return CurrentPage == ConfigurationWizardPages.VoiceRecognition; } }

        /// <summary>
        /// Set by the change-user constructor only when a current user name was passed in.
        /// </summary>
        public virtual bool IsCreatedForChangeUser { get; private set; }

        /// <summary>
        /// Filled as a side effect of reading WebDriveSettings, from the chosen subscription or the
        /// activation model; it stays false before that read.
        /// </summary>
        public virtual bool IsAccountSuspended { get; private set; }

        /// <summary>
        /// Returns null until the wizard was finished on its last page; closing it any other way
        /// (the window's X, Cancel) leaves it null. Each read builds a new settings set with fresh
        /// random row keys, so two reads never share row ids.
        /// </summary>
        public virtual DSAPPSETTINGS WebDriveSettings
        {
            get
            {
                // Also null when neither account page model exists.
                if (!_isFinished || (_changeUserVM == null && _activationVM == null))
                {
                    return null;
                }

                string email;
                string encryptedPassword;
                int subscriptionId;
                string subscriptionName;
                WebDriveFolder[] folders;
                string encryptedSessionInfo;
                // When a change-user model exists it is used even if an activation model exists
                // too. Its selected subscription supplies id, name, suspension and session info.
                if (_changeUserVM != null)
                {
                    // No folders fetched means the account step did not finish, so no settings are
                    // produced.
                    if (_changeUserVM.UserWebDriveFolders == null) { return null; }

                    var subscription = _changeUserVM.SelectedAccount;
                    email = _changeUserVM.Email;
                    // Password and session info are stored encrypted with the same helper the
                    // change-user constructor uses to decrypt the incoming password.
                    encryptedPassword = Encryption.I.EncryptString(_changeUserVM.Password);
                    subscriptionId = subscription.SubscriptionId;
                    subscriptionName = subscription.SubscriptionName;
                    folders = _changeUserVM.UserWebDriveFolders.FolderConfiguration.Folders;
                    IsAccountSuspended = subscription.IsSuspended;
                    encryptedSessionInfo = Encryption.I.EncryptString(subscription.SessionInfo);
                }
                else
                {
                    if (_activationVM.UserWebDriveFolders == null) { return null; }

                    email = _activationVM.Email;
                    encryptedPassword = Encryption.I.EncryptString(_activationVM.Password);
                    // This path takes the subscription id from the activation model's AccountId,
                    // not from the wizard's AccountId property.
                    subscriptionId = _activationVM.AccountId;
                    subscriptionName = _activationVM.AccountName;
                    folders = _activationVM.UserWebDriveFolders.FolderConfiguration.Folders;
                    IsAccountSuspended = _activationVM.IsAccountSuspended;
                    encryptedSessionInfo = Encryption.I.EncryptString(_activationVM.SessionInfo);
                }

                // These page view models are set by OnAccountUpdateFinished, which the wizard
                // needs to reach its last page.
                var isTranscriptionServiceAvailable = _transcriptionServicePageVM.IsTranscriptionServiceAvailable;
                var isTranscriptionServiceAvailableAndEnabled = _transcriptionServicePageVM.IsTranscriptionServiceAvailableAndEnabled;
                var isMultiSpeakersTranscriptionAvailable = _transcriptionServicePageVM.IsMultiSpeakersTranscriptionAvailable;
                var selectedNumberOfSpeakersOption = _transcriptionServicePageVM.SelectedNumberOfSpeakersOption;

                var isVoiceRecognitionEnabled = _voiceRecognitionPageVM.IsVoiceRecognitionEnabled;
                var supportedLanguageCodes = _voiceRecognitionPageVM.SupportedLanguageCodes;
                var preferredLanguageCodes = _voiceRecognitionPageVM.PreferredLanguageCodes;
                var selectedLanguageCode = _voiceRecognitionPageVM.SelectedLanguageCode;
                
                // Each setting is a row with a fresh 32-hex-digit key (the "N" format has no
                // hyphens), a setting name and a string value. Booleans become "True" or "False"
                // through ToString.
                var webDriveSettings = new DSAPPSETTINGS();
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_UseWebDrive", true.ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_AccountName", email);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_AccountPassword", encryptedPassword);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_SubscriptionId", subscriptionId.ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_SubscriptionName", subscriptionName);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_BlobPassword", encryptedSessionInfo);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_TranscriptionServiceEnabledInAccount", isTranscriptionServiceAvailable.ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_UseTranscriptionService", isTranscriptionServiceAvailableAndEnabled.ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_MultiSpeakerTranscriptionEnabledInAccount"
                    , isMultiSpeakersTranscriptionAvailable.ToString());
                // The number-of-speakers option is stored as its underlying integer value.
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_TSNumberOfSpeakers"
                    , ((int)selectedNumberOfSpeakersOption).ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_UseVoiceRecognition"
                    , isVoiceRecognitionEnabled.ToString());
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_VoiceRecognitionSupportedLanguages"
                    , supportedLanguageCodes);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_VoiceRecognitionPreferredLanguages"
                    , preferredLanguageCodes);
                webDriveSettings.APPSETTINGS.AddAPPSETTINGSRow(Guid.NewGuid().ToString("N"), "WebDrive_SelectedVoiceRecognitionLanguage"
                    , selectedLanguageCode);
                // Each folder of the account's folder configuration is added under the chosen
                // subscription id.
                foreach (var folder in folders)
                {
                    webDriveSettings.LIVEFOLDERS.AddOrUpdateWebDriveFolder(subscriptionId, folder);
                }

                return webDriveSettings;
            }
        }
        #endregion

        /// <summary>
        /// Asked before switching to the selected account's folders, and returning false cancels.
        /// The change-user page's own preview event is forwarded here.
        /// </summary>
        public event Func<bool> PreviewChangingUser;

        /// <summary>
        /// Starts on the change-user page. CurrentPage must be set before the prefill and
        /// dependency calls below, because its setter creates _changeUserVM, which they
        /// dereference.
        /// </summary>
        public ConfigurationWizardVM(UserRole role, string currentUsername, string currentEncryptedPassword, Dispatcher dispatcher)
        {
            Trace.LogEnter("ConfigurationWizardVM", "ConfigurationWizardVM", "{0}, {1}", role, currentUsername);

            _dispatcher = dispatcher;

            _connectionTimeOut = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>().GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();

            UserRole = role;

            _pagesViewModel = new Dictionary<ConfigurationWizardPages, INotifyPropertyChanged>();
            ActivationId = Guid.Empty;

            CurrentPage = ConfigurationWizardPages.ChangeUser;

            if (!String.IsNullOrEmpty(currentUsername))
            {
                IsCreatedForChangeUser = true;
                _changeUserVM.Email = currentUsername;
                // The stored password arrives encrypted and is decrypted for the page;
                // WebDriveSettings encrypts it again.
                _changeUserVM.Password = Encryption.I.DecryptString(currentEncryptedPassword);
            }

            AddCurrentPagePropertyDependencies();
            AddChangeUserVMPropertyDependencies();

            InitializeCommands();

            // Since change user is default first page active page after start is click
            if (_changeUserVM != null && _changeUserVM.AdvertVM != null) {
                _changeUserVM.AdvertVM.Start();
            }
        }

        /// <summary>
        /// The wizard for an invitation handed over at the start: it opens on the activation page
        /// for the subscription and activation id, whose check with the broker runs at once (with
        /// an empty id the user types it in, and Back leads to the welcome page).
        /// </summary>
        public ConfigurationWizardVM(UserRole role, int accountId, Guid activationId, Dispatcher dispatcher)
        {
            Trace.LogEnter("ConfigurationWizardVM", "ConfigurationWizardVM", "{0}, {1}, {2}", role, accountId, activationId);

            _dispatcher = dispatcher;
            _connectionTimeOut = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>().GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();
            UserRole = role;
            AccountId = accountId;
            // ActivationId must be set before CurrentPage, because the setter uses it to choose
            // the activation model's constructor and to decide whether to validate at once.
            ActivationId = activationId;
            _pagesViewModel = new Dictionary<ConfigurationWizardPages, INotifyPropertyChanged>();

            CurrentPage = ConfigurationWizardPages.Activation;

            // No change-user dependencies are added here, because _changeUserVM does not exist at
            // this point.
            AddCurrentPagePropertyDependencies();
            InitializeCommands();
        }

        /// <summary>
        /// Makes a CurrentPage notification also raise the listed derived properties, so their
        /// bindings refresh together.
        /// </summary>
        private void AddCurrentPagePropertyDependencies()
        {
            this.AddPropertyDependecy(x => x.CurrentPage, x => x.CurrentPageVM);
            this.AddPropertyDependecy(x => x.CurrentPage, x => x.IsNextVisible);
            this.AddPropertyDependecy(x => x.CurrentPage, x => x.IsBackVisible);
            this.AddPropertyDependecy(x => x.CurrentPage, x => x.IsCloseVisible);
            this.AddPropertyDependecy(x => x.CurrentPage, x => x.IsFinishStep);
        }

        protected virtual void InitializeCommands()
        {
            Trace.LogEnter("ConfigurationWizardVM", "InitializeCommands");

            // Next can execute only when it is both visible and enabled. CanExecute is rechecked
            // on the dispatcher whenever CurrentPage or IsNextEnabled is raised.
            NextCommand = new RelayCommand<IWindow>(window => Next(window), 
                                                    window => IsNextVisible && IsNextEnabled)
                .ListenOn(this, x => x.CurrentPage, _dispatcher)
                .ListenOn(this, x => x.IsNextEnabled, _dispatcher);
            
            // Back's availability depends only on the page, so it listens to CurrentPage alone.
            BackCommand = new RelayCommand(()=>Back(), ()=>IsBackVisible).ListenOn(this, x => x.CurrentPage, _dispatcher);
        }

        /// <summary>
        /// Re-raises IsNextEnabled whenever any of the three change-user flags it reads changes. It
        /// requires _changeUserVM to exist.
        /// </summary>
        protected virtual void AddChangeUserVMPropertyDependencies()
        {
            this.AddPropertyDependecy(_changeUserVM, x => x.IsPasswordValidAndNotCheckingUserCredentialsAndNotLoggedIn, x => x.IsNextEnabled);
            this.AddPropertyDependecy(_changeUserVM, x => x.IsLoggedInAndNotGettingUserWebDriveFolders, x => x.IsNextEnabled);
            this.AddPropertyDependecy(_changeUserVM, x => x.IsAccountSelected, x => x.IsNextEnabled);
        }

        public virtual void Next(IWindow window)
        {
            Trace.LogEnter("ConfigurationWizardVM", "Next");

            switch (CurrentPage)
            {
                case ConfigurationWizardPages.Welcome:
                    CurrentPage = ConfigurationWizardPages.Activation;
                    break;
                // Activation advances through its own completion event, not through Next.
                case ConfigurationWizardPages.Activation:
                    break;
                case ConfigurationWizardPages.ChangeUser:
                    if (_changeUserVM.IsAccountSelected)
                    {
                        // A veto leaves the user on the change-user page with nothing fetched.
                        if (PreviewChangingUser != null && !PreviewChangingUser()) { break; }
                  
                        // This page reports completion through ChangeUserFinished, which is
                        // handled by OnAccountUpdateFinished.
                        _changeUserVM.GetUserWebDriveFolders(window);
                    }
                    else
                    {
                        // Not yet logged in, so this logs in first; Next is enabled again for the
                        // folder step only once an account is selected.
                        _changeUserVM.Login(window);
                    }
                    break;
                case ConfigurationWizardPages.TranscriptionService:
                    CurrentPage = ConfigurationWizardPages.VoiceRecognition;
                    break;
                case ConfigurationWizardPages.VoiceRecognition:
                    // Next on the last page finishes the wizard and closes the window. The caller
                    // reads WebDriveSettings afterwards.
                    _isFinished = true;
                    window.Close();
                    break;
            }
        }

        public void Back()
        {
            Trace.LogEnter("ConfigurationWizardVM", "Back");

            // Pages not listed here (Welcome and TranscriptionService) stay unchanged.
            switch (CurrentPage)
            {
                case ConfigurationWizardPages.Activation:
                case ConfigurationWizardPages.ChangeUser:
                    CurrentPage = ConfigurationWizardPages.Welcome;
                    break;
                case ConfigurationWizardPages.VoiceRecognition:
                    CurrentPage = ConfigurationWizardPages.TranscriptionService;
                    break;
            }
        }

        /// <summary>
        /// Called by either account page when it is done. Builds the transcription and
        /// voice-recognition page models from the account's settings and moves to the transcription
        /// page.
        /// </summary>
        internal void OnAccountUpdateFinished()
        {
            Trace.LogEnter("ConfigurationWizardVM", "OnAccountUpdateFinished");

            // Activation settings win when present; otherwise the change-user settings decide, and
            // a missing model or settings gives false. Example: activation model null and
            // change-user settings with IsTranscriptionServiceEnabled true gives true.
            var isTranscriptionServiceEnabled = _activationVM != null && _activationVM.TranscriptionServiceAccountSettings != null
                ? _activationVM.TranscriptionServiceAccountSettings.IsTranscriptionServiceEnabled :
                                                _changeUserVM != null && _changeUserVM.TranscriptionServiceAccountSettings != null
                                                && _changeUserVM.TranscriptionServiceAccountSettings.IsTranscriptionServiceEnabled;

            var isMultiSpeakerTranscriptionEnabled = _activationVM != null && _activationVM.TranscriptionServiceAccountSettings != null
                ? _activationVM.TranscriptionServiceAccountSettings.IsMultiSpeakerTranscriptionEnabled :
                                                     _changeUserVM != null && _changeUserVM.TranscriptionServiceAccountSettings != null
                                                     && _changeUserVM.TranscriptionServiceAccountSettings.IsMultiSpeakerTranscriptionEnabled;

            // Each call creates a new model and replaces the field.
            _transcriptionServicePageVM = ObjectFactory.GetInstance<TranscriptionServicePageVM>(false, isTranscriptionServiceEnabled, isMultiSpeakerTranscriptionEnabled);
            
            var isNDevSrEnabled = _activationVM != null && _activationVM.NdevSrSettings != null ? _activationVM.NdevSrSettings.IsNdevSrEnabled :
                                    _changeUserVM != null && _changeUserVM.NdevSrAccountSettings != null && _changeUserVM.NdevSrAccountSettings.IsNdevSrEnabled;
            // Language codes fall back to an empty string when neither model has
            // speech-recognition settings.
            var supportedLanguageCodes = _activationVM != null && _activationVM.NdevSrSettings != null ? _activationVM.NdevSrSettings.SupportedNdevLanguageCodes :
                                            _changeUserVM != null && _changeUserVM.NdevSrAccountSettings != null ? _changeUserVM.NdevSrAccountSettings.SupportedNdevLanguageCodes : "";
            var preferredLanguageCodes = _activationVM != null && _activationVM.NdevSrSettings != null ? _activationVM.NdevSrSettings.PreferredNdevLanguageCodes :
                                            _changeUserVM != null && _changeUserVM.NdevSrAccountSettings != null ? _changeUserVM.NdevSrAccountSettings.PreferredNdevLanguageCodes : "";

            _voiceRecognitionPageVM = ObjectFactory.GetInstance<VoiceRecognitionPageVM>(false, isNDevSrEnabled, supportedLanguageCodes, preferredLanguageCodes);
            
            // Moves to the transcription page; from there Next leads to voice recognition.
            CurrentPage = ConfigurationWizardPages.TranscriptionService;
        }

        public RelayCommand<IWindow> NextCommand { get; private set; }
        public RelayCommand BackCommand { get; private set; }

        /// <summary>
        /// Stops the advert started by the change-user constructor. Any exception is logged rather
        /// than rethrown from Dispose.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_changeUserVM != null && _changeUserVM.AdvertVM != null)
                {
                    _changeUserVM.AdvertVM.Stop();
                }
            }
            catch (Exception e)
            {
                Trace.LogError(e);
            }
        }
    }
}
