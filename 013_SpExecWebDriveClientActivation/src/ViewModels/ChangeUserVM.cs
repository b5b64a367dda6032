/*
 * Backs a WPF dialog where a user enters an email and password, signs in to list the subscriptions
 * tied to that login, and then loads the chosen subscription's user settings, transcription
 * service settings and NdevSr settings. Login and LoginInTask run the subscription query on
 * background tasks under a timeout and fill Accounts on the dispatcher thread. A single result
 * leads straight into GetUserWebDriveFolders, while several wait for
 * GetUserWebDriveFoldersCommand. Failures become validation errors keyed by busy-flag property
 * names, and those errors, together with the login state, decide whether the advert runs.
 */
namespace SpExec.WebDrive.Client.Activation.ViewModels {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.ServiceModel;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Threading;
    using Controllers;
    using Broker;
    using SpExec.Core.UI.Wpf.Windows;
    using SpExec.Core.UI.Wpf.Mvvm.Foundation;
    using SpExec.Core.UI.Wpf.Mvvm.Foundation.Behaviors;
    using SpExec.Core.UI.Wpf.Mvvm.Validation;
    using SpExec.WebDrive.Client.Advert;
    using SpExec.WebDrive.Client.WebDriveServer;
    using Zentevik.GALNENIA.SpeechExec;
    using Zentevik.GALNENIA.SpeechExec.Core;
    using Zentevik.GALNENIA.SpeechExec.Core.Threading;
    using Zentevik.GALNENIA.SpeechExec.Common.Resources;
    using Zentevik.GALNENIA.SpeechExec.Common.Utility;
    using Controllers.ServiceContract;
    using Activation.ClientSettings;
    using System.Windows.Input;

    /// <summary>
    /// Worker methods set the busy flags, IsLoggedIn and IsPasswordValid. The combined read-only
    /// flags exist for binding and are refreshed through the dependencies registered in the
    /// constructor.
    /// </summary>
    public class ChangeUserVM : ValidationObservableObject {
        private string _email;
        private string _password;
        private bool _isGettingUserWebDriveFolders;
        private bool _isCheckingUserCredentials;

        private UserSettingsContext _userWebDriveFolders;
        private bool _isLoggedIn;
        private bool _isPasswordValid;
        private SubscriptionContext _selectedAccount;
        /// <summary>
        /// When set, worker tasks invoke their changes to Accounts and SelectedAccount on it; when
        /// null, those changes run on the calling thread.
        /// </summary>
        private Dispatcher _dispatcher;
        private TranscriptionServiceAccountSettingsContext _transcriptionServiceAccountSettings;
        private NdevSrSettingsContext _ndevSrAccountSettings;

        /// <summary>
        /// Cached change args. Their PropertyName values also serve as error keys:
        /// IsCheckingUserCredentials carries login errors and IsGettingUserWebDriveFolders carries
        /// folder-loading errors.
        /// </summary>
        private static readonly PropertyChangedEventArgs _TranscriptionServiceAccountSettingsChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.TranscriptionServiceAccountSettings);
        private static readonly PropertyChangedEventArgs _NdevSrAccountSettingsChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.NdevSrAccountSettings);        
        private static readonly PropertyChangedEventArgs _SelectedAccountChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.SelectedAccount);
        private static readonly PropertyChangedEventArgs _AccountsChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.Accounts);
        private static readonly PropertyChangedEventArgs _IsPasswordValidChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.IsPasswordValid);
        private static readonly PropertyChangedEventArgs _IsLoggedInChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.IsLoggedIn);
        private static readonly PropertyChangedEventArgs _UserWebDriveFoldersChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.UserWebDriveFolders);
        private static readonly PropertyChangedEventArgs _IsCheckingUserCredentialsChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.IsCheckingUserCredentials);
        private static readonly PropertyChangedEventArgs _IsGettingUserWebDriveFoldersChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.IsGettingUserWebDriveFolders);
        private static readonly PropertyChangedEventArgs _PasswordChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.Password);
        private static readonly PropertyChangedEventArgs _EmailChangedArgs = ObservableObject.CreateArgs<ChangeUserVM>(o => o.Email);

        /// <summary>
        /// Only GetUserWebDriveFoldersCommand consults this; a handler returning false cancels
        /// loading the folders, and with no handler the load proceeds.
        /// </summary>
        public event Func<bool> PreviewChangingUser;
        /// <summary>
        /// Raised from the continuation of GetUserWebDriveFolders on a worker thread, and only when
        /// no folder-loading error was recorded.
        /// </summary>
        public event Action ChangeUserFinished;

        public ChangeUserVM(UserRole role, Dispatcher dispatcher) {
            Trace.LogEnter(GetType().Name);
            _dispatcher = dispatcher;
            // Read once here; LoginInTask passes it to WaitForTaskToFinish as the limit for the
            // subscription query.
            ConnectionTimeOut = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>().GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();

            UserRole = role;
            PreConnectToBroker();
            Accounts = new ObservableCollection<SubscriptionContext>();
            AdvertVM = ObjectFactory.GetInstance<AdvertisementVM>(SEADPlacementType.SpeechLiveChangeUser);
            AdvertVM.FallbackImageSource = DefaultAdvertPath.ChangeUser;
            // Reads AdvertVM, so it must follow its creation above.
            UpdateAdvertisementVisibility();

            InitializeCommands();

            // Each call makes a change of the first property also raise a change for the second,
            // so bound controls re-read the combined flags.
            this.AddPropertyDependecy(x => x.IsCheckingUserCredentials, x => x.IsNotCheckingUserCredentials);
            this.AddPropertyDependecy(x => x.IsCheckingUserCredentials, x => x.IsNotCheckingUserCredentialsAndNotLoggedIn);
            this.AddPropertyDependecy(x => x.IsLoggedIn, x => x.IsNotCheckingUserCredentialsAndNotLoggedIn);

            this.AddPropertyDependecy(x => x.IsPasswordValid, x => x.IsPasswordValidAndNotCheckingUserCredentialsAndNotLoggedIn);
            this.AddPropertyDependecy(x => x.IsNotCheckingUserCredentialsAndNotLoggedIn, x => x.IsPasswordValidAndNotCheckingUserCredentialsAndNotLoggedIn);

            this.AddPropertyDependecy(x => x.SelectedAccount, x => x.IsAccountSelected);

            this.AddPropertyDependecy(x => x.IsLoggedIn, x => x.IsLoggedInAndNotGettingUserWebDriveFolders);
            this.AddPropertyDependecy(x => x.IsGettingUserWebDriveFolders, x => x.IsLoggedInAndNotGettingUserWebDriveFolders);

            // The multiple-account flags read Accounts.Count but are re-raised only when
            // IsLoggedIn or IsGettingUserWebDriveFolders changes, so Accounts must be filled
            // before those flags are set.
            this.AddPropertyDependecy(x => x.IsLoggedIn, x => x.IsLoggedInToMultipleAccounts);
            this.AddPropertyDependecy(x => x.IsGettingUserWebDriveFolders, x => x.IsGettingUserWebDriveFoldersWhenMultipleAccountsFound);
        }

        /// <summary>
        /// Starts a subscription-list query with empty email and password and role 0 on a
        /// background task without waiting for it; the result is dropped and IgnoreExceptions is
        /// applied before Start.
        /// </summary>
        protected virtual void PreConnectToBroker() {
            var azureController = ObjectFactory.GetInstance<AzureController>();
            var brokerTask = new Task<SubscriptionListContext>(
                () => azureController.GetAssociatedSubscriptionList("", "", 0)
            );
            brokerTask.IgnoreExceptions();
            brokerTask.Start();
        }

        public int ConnectionTimeOut { get; internal set; }
        public virtual UserRole UserRole { get; private set; }

        public virtual string Email {
            get { return _email; }
            set {
                var trimmedValue = value.Trim();
                if(_email != trimmedValue) {
                    _email = trimmedValue;
                    ReevaluatePassword();
                    IsLoggedIn = false;
                    SelectedAccount = null;
                    Accounts.Clear();
                    RaisePropertyChanged(_EmailChangedArgs);
                }
            }
        }
        /// <summary>
        /// Not trimmed, unlike Email; otherwise a change resets the login state in the same way.
        /// </summary>
        public virtual string Password {
            get { return _password; }
            set {
                if(_password != value) {
                    _password = value;
                    ReevaluatePassword();
                    IsLoggedIn = false;
                    SelectedAccount = null;
                    Accounts.Clear();
                    RaisePropertyChanged(_PasswordChangedArgs);
                }
            }
        }

        public bool IsPasswordValid {
            get { return _isPasswordValid; }
            set {
                if(_isPasswordValid != value) {
                    _isPasswordValid = value;
                    RaisePropertyChanged(_IsPasswordValidChangedArgs);
                }
            }
        }

        /// <summary>
        /// Advert visibility is recomputed on every change because IsLoggedInToMultipleAccounts
        /// feeds it.
        /// </summary>
        public virtual bool IsLoggedIn {
            get { return _isLoggedIn; }
            set {
                if(_isLoggedIn != value) {
                    _isLoggedIn = value;
                    RaisePropertyChanged(_IsLoggedInChangedArgs);
                    UpdateAdvertisementVisibility();
                }
            }
        }
        public virtual bool IsCheckingUserCredentials {
            get { return _isCheckingUserCredentials; }
            set {
                if(_isCheckingUserCredentials != value) {
                    _isCheckingUserCredentials = value;
                    RaisePropertyChanged(_IsCheckingUserCredentialsChangedArgs);
                }
            }
        }
        public bool IsNotCheckingUserCredentials {
            get { return !IsCheckingUserCredentials; }
        }
        public bool IsNotCheckingUserCredentialsAndNotLoggedIn {
            get { return !IsCheckingUserCredentials && !IsLoggedIn; }
        }
        public virtual bool IsGettingUserWebDriveFolders {
            get { return _isGettingUserWebDriveFolders; }
            set {
                if(_isGettingUserWebDriveFolders != value) {
                    _isGettingUserWebDriveFolders = value;
                    RaisePropertyChanged(_IsGettingUserWebDriveFoldersChangedArgs);
                }
            }
        }
        public virtual bool IsLoggedInAndNotGettingUserWebDriveFolders {
            get { return IsLoggedIn && !IsGettingUserWebDriveFolders; }
        }
        /// <summary>
        /// With two accounts after login this is true; with one it is false, and Login then loads
        /// the folders automatically.
        /// </summary>
        public virtual bool IsLoggedInToMultipleAccounts {
            get { return IsLoggedIn && Accounts.Count > 1; }
        }
        public virtual bool IsGettingUserWebDriveFoldersWhenMultipleAccountsFound {
            get { return IsGettingUserWebDriveFolders && Accounts.Count > 1; }
        }
        public virtual bool IsPasswordValidAndNotCheckingUserCredentialsAndNotLoggedIn {
            get { return IsPasswordValid && IsNotCheckingUserCredentialsAndNotLoggedIn; }
        }
        public virtual bool IsAccountSelected {
            get { return SelectedAccount != null; }
        }
        /// <summary>
        /// Assigned from a worker task in GetUserWebDriveFoldersInTask, as are the two settings
        /// properties below.
        /// </summary>
        public virtual UserSettingsContext UserWebDriveFolders {
            get { return _userWebDriveFolders; }
            internal set {
                if(_userWebDriveFolders != value) {
                    _userWebDriveFolders = value;
                    RaisePropertyChanged(_UserWebDriveFoldersChangedArgs);
                }
            }
        }

        public TranscriptionServiceAccountSettingsContext TranscriptionServiceAccountSettings {
            get { return _transcriptionServiceAccountSettings; }
            set {
                if(_transcriptionServiceAccountSettings != value) {
                    _transcriptionServiceAccountSettings = value;
                    RaisePropertyChanged(_TranscriptionServiceAccountSettingsChangedArgs);
                }
            }
        }

        public NdevSrSettingsContext NdevSrAccountSettings {
            get { return _ndevSrAccountSettings; }
            set {
                if (_ndevSrAccountSettings != value) {
                    _ndevSrAccountSettings = value;
                    RaisePropertyChanged(_NdevSrAccountSettingsChangedArgs);
                }
            }
        }

        /// <summary>
        /// Cleared by the Email and Password setters and filled by LoginInTask in the order the
        /// query returned the subscriptions.
        /// </summary>
        public ObservableCollection<SubscriptionContext> Accounts { get; set; }

        public virtual SubscriptionContext SelectedAccount {
            get { return _selectedAccount; }
            set {
                if(_selectedAccount != value) {
                    _selectedAccount = value;
                    RaisePropertyChanged(_SelectedAccountChangedArgs);
                }
            }
        }

        /// <summary>
        /// Set by Login from whether left Ctrl is held when the login starts.
        /// </summary>
        public bool ShowAccountId { get; set; }

        public AdvertisementVM AdvertVM { get; private set; }

        public RelayCommand<IWindow> LoginCommand { get; private set; }
        public RelayCommand<IWindow> GetUserWebDriveFoldersCommand { get; private set; }
        
        private void InitializeCommands() {
            Trace.LogEnter("ChangeUserVM", "InitializeCommands");
            // The task that Login returns is dropped here.
            LoginCommand = new RelayCommand<IWindow>((IWindow window) => Login(window));
            GetUserWebDriveFoldersCommand = new RelayCommand<IWindow>((IWindow window) => {
                // A handler returning false stops the command before any state changes.
                if(PreviewChangingUser != null && !PreviewChangingUser())
                    return ;
                GetUserWebDriveFolders(window);
            });
        }

        /// <summary>
        /// Clears the login error, then validates only when an email is present. A password shorter
        /// than 5 characters, e.g. "abcd", sets the password error and makes IsPasswordValid false,
        /// while "abcde" clears the error and makes it true. With an empty email only the error is
        /// cleared, and IsPasswordValid keeps its previous value.
        /// </summary>
        internal virtual void ReevaluatePassword() {
            Trace.LogEnter("ChangeUserVM", "ReevaluatePassword");
            ClearError(_IsCheckingUserCredentialsChangedArgs.PropertyName);
            if(string.IsNullOrEmpty(Email)) {
                ClearError(_PasswordChangedArgs.PropertyName);
            } else if(string.IsNullOrEmpty(Password) || Password.Length < 5) {
                SetError(_PasswordChangedArgs.PropertyName, Properties.Resources.ErrorPasswordIsInvalid);
                IsPasswordValid = false;
            } else {
                ClearError(_PasswordChangedArgs.PropertyName);
                IsPasswordValid = true;
            }
        }

        /// <summary>
        /// Clears the previous login error and sets the busy flag on the caller's thread, then runs
        /// LoginInTask on a new task that blocks until the query ends or times out. On success
        /// IsLoggedIn becomes true, and with exactly one account the folders load at once without
        /// consulting PreviewChangingUser. On failure the error set by LoginInTask stays and
        /// IsLoggedIn is false.
        /// </summary>
        internal virtual Task Login(IWindow window) {
            Trace.LogEnter("ChangeUserVM", "Login");
            ClearError(_IsCheckingUserCredentialsChangedArgs.PropertyName);
            IsCheckingUserCredentials = true;
            ShowAccountId = Keyboard.IsKeyDown(Key.LeftCtrl);
            var task = new Task(() => {
                // Each worker thread takes the application's culture so resource strings read
                // there match the UI language.
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                if(LoginInTask()) {
                    IsCheckingUserCredentials = false;
                    IsLoggedIn = true;
                    // Accounts is already filled at this point, so Count reflects this login's
                    // subscriptions.
                    if(Accounts.Count == 1) GetUserWebDriveFolders(window);
                } else {
                    IsCheckingUserCredentials = false;
                    IsLoggedIn = false;
                }
            });
            task.IgnoreExceptions();
            task.Start();
            return task;
        }

        /// <summary>
        /// Runs the query on its own task so the wait can be bounded by ConnectionTimeOut. Returns
        /// true only when at least one subscription came back and was added to Accounts.
        /// </summary>
        private bool LoginInTask() {
            Trace.LogEnter("ChangeUserVM", "LoginInTask");
            var loginTask = Task.Factory.StartNew<SubscriptionListContext>(() => {
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                var azureController = ObjectFactory.GetInstance<AzureController>();
                var brokerResult = azureController.GetAssociatedSubscriptionList(Email, Password, (int) UserRole);
                return brokerResult;
            });
            try {
                // On timeout the query keeps running; IgnoreExceptions is applied to it and the
                // timeout message is recorded as the login error.
                if(!ObjectFactory.GetInstance<TaskHelper>(true).WaitForTaskToFinish(loginTask, ConnectionTimeOut)) {
                    loginTask.IgnoreExceptions();
                    SetError(_IsCheckingUserCredentialsChangedArgs.PropertyName, Properties.Resources.ErrorServiceCallTimeOut);
                    return false;
                }
                // A null result, a null list and an empty list all mean the credentials matched no
                // subscription.
                if(loginTask.Result == null || loginTask.Result.AssociatedSubscriptions == null || loginTask.Result.AssociatedSubscriptions.Length == 0) {
                    SetError(_IsCheckingUserCredentialsChangedArgs.PropertyName, Properties.Resources.LoginErrorUserDoesNotExistOrPasswordIsInvalid);
                    return false;
                }
                // Appends to Accounts rather than replacing it and selects the first entry; e.g.
                // subscriptions [S1, S2] give Accounts [S1, S2] with S1 selected.
                Action changeAccountAction = () => {
                    foreach(var account in loginTask.Result.AssociatedSubscriptions)
                        Accounts.Add(account);
                    SelectedAccount = Accounts[0];
                };
                //marshal this action to the UI thread of the window when a dispatcher was passed
                if(_dispatcher != null) {
                    _dispatcher.Invoke(changeAccountAction);
                } else {
                    changeAccountAction();
                }                
                // Removes any error left from an earlier attempt now that the login succeeded.
                ClearError(_IsCheckingUserCredentialsChangedArgs.PropertyName);
                return true;
            } catch(AggregateException e) {
                e.Handle((fault) => {
                    Trace.LogError(fault);
                    SetErrorFromFault(fault);
                    return true;
                });
                return false;
            }
        }

        /// <summary>
        /// Picks the login error text from the fault type: endpoint-not-found and timeout give the
        /// connection message, the three typed FaultException cases each get their own text, and
        /// anything else gets the unknown-error text. The first matching check wins.
        /// </summary>
        private void SetErrorFromFault(Exception fault) {
            var errorMessage = Properties.Resources.ErrorUnknownError;
            if(fault is EndpointNotFoundException || fault is TimeoutException) {
                errorMessage = Properties.Resources.ErrorCannotConnectToService;
            } else if(fault is FaultException<RegionalServiceUnreachableFault>) {
                errorMessage = Properties.Resources.ErrorRegionalServiceUnreachable;
			} else if(fault is FaultException<AuthenticationFault>) {
				errorMessage = Properties.Resources.ErrorBrokerAuthenticationFailed;
			}  else if(fault is FaultException<NoSuitableServiceFoundFault>) {
				errorMessage = Properties.Resources.ErrorNoSuitableServiceFound;
			}
			SetError(_IsCheckingUserCredentialsChangedArgs.PropertyName, errorMessage);
        }

        /// <summary>
        /// Sets the folder busy flag, runs GetUserWebDriveFoldersInTask on a worker task, and
        /// returns the continuation so callers also wait for the cleanup. Faults caught inside the
        /// inner method do not fault the task; only exceptions escaping it, such as those thrown
        /// before its try block, reach the IsFaulted branch and become the unknown-error message.
        /// </summary>
        internal virtual Task GetUserWebDriveFolders(IWindow window) {
            Trace.LogEnter("ChangeUserVM", "GetUserWebDriveFolders");
            ClearError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName);
            IsGettingUserWebDriveFolders = true;
            var task = Task.Factory.StartNew(() => {
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                GetUserWebDriveFoldersInTask();
            });
            task = task.ContinueWith((Task t) => {
                if(t.IsFaulted) {
                    Trace.LogError(t.Exception);
                    SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.ErrorUnknownError);
                }
                // Cleared whatever the outcome. The inner method's boolean result is ignored, and
                // the recorded error state decides whether ChangeUserFinished fires.
                IsGettingUserWebDriveFolders = false;
                if(!HasError[_IsGettingUserWebDriveFoldersChangedArgs.PropertyName])
                    if(ChangeUserFinished != null) ChangeUserFinished();
            });
            return task;
        }

        /// <summary>
        /// Builds one service client for the selected subscription's regional URL, with an endpoint
        /// behavior whose message inspector carries the subscription id, email, encrypted password
        /// and role. It then runs three settings requests on that client. SelectedAccount must be
        /// set before calling. Returns true when all three finish, or false after faults were
        /// mapped to the folder-loading error.
        /// </summary>
        internal virtual bool GetUserWebDriveFoldersInTask() {
            Trace.LogEnter("ChangeUserVM", "GetUserWebDriveFoldersInTask");
            var clientBehavior = new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(SelectedAccount.SubscriptionId, Email, Encryption.I.EncryptString(Password), UserRole)));
            var serviceClient = ObjectFactory.GetInstance<AzureController>().GetSELiveServiceClient(SelectedAccount.RegionalServiceBaseUrl, clientBehavior);
            var taskHelper = ObjectFactory.GetInstance<TaskHelper>();
            var getUserSettingsTask = taskHelper.CreateNewTask(() => {
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                UserWebDriveFolders = serviceClient.GetUserSettings(Email, UserRole);
            });
            var getTscTask = taskHelper.CreateNewTask(() => {
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                TranscriptionServiceAccountSettings = serviceClient.GetTranscriptionServiceAccountSettings();
            });
            var getNdevSrTask = taskHelper.CreateNewTask(() => {
                Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                NdevSrAccountSettings = serviceClient.GetNdevSrSettings();
            });
            try {
                // The catch below expects failures as an AggregateException; properties assigned
                // by tasks that succeeded keep their new values.
                taskHelper.StartAllTasksAndWaitForThemToFinish(getUserSettingsTask, getTscTask, getNdevSrTask);
                return true;
            } catch(AggregateException e) {
                // Every fault is logged and written to the same error key. Returning true marks
                // each one handled, so the method returns false instead of rethrowing.
                e.Handle((fault) => {
                    Trace.LogError(fault);
                    if(fault is EndpointNotFoundException || fault is TimeoutException) {
                        SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.ErrorCannotConnectToService);
                    } else if(fault is FaultException<UserDoesNotExistOrPasswordIsInvalidFault>) {
                        SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.LoginErrorUserDoesNotExistOrPasswordIsInvalid);
                    } else if(fault is FaultException<SubscriptionCanceledFault>) {
                        // A cancelled subscription is dropped from Accounts through the
                        // dispatcher, so the collection changes on the same thread as in
                        // LoginInTask.
                        Action left = () => RemoveSelectedAccountFromList();
                        if(_dispatcher != null) {
                            _dispatcher.Invoke(left);
                        } else {
                            left();
                        }                        
                        SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.ChangeUserErrorAccountCanceled);
                    } else if (fault is FaultException<NoSuitableServiceFoundFault>){
                        SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.ErrorNoSuitableServiceFound);
                    } else {
                        SetError(_IsGettingUserWebDriveFoldersChangedArgs.PropertyName, Properties.Resources.ErrorUnknownError);
                    }
                    return true;
                });
                return false;
            }
        }

        /// <summary>
        /// Removes the current selection and falls back to the first remaining account. For
        /// example, [A, B, C] with B selected leaves [A, C] with A selected, and removing the last
        /// account leaves SelectedAccount null.
        /// </summary>
        internal virtual void RemoveSelectedAccountFromList() {
            Trace.LogEnter("ChangeUserVM", "RemoveSelectedAccountFromList");
            Accounts.Remove(SelectedAccount);
            if(Accounts.Count > 0) {
                SelectedAccount = Accounts[0];
            } else {
                SelectedAccount = null;
            }
        }

        /// <summary>
        /// The advert is stopped and hidden when the user is logged in to several accounts or a
        /// login or folder-loading error is recorded, and started and shown otherwise. Start and
        /// Stop are called only when IsVisible actually changes, so repeated calls leave the advert
        /// alone.
        /// </summary>
        internal virtual void UpdateAdvertisementVisibility() {
            Trace.LogEnter("ChangeUserVM", "UpdateAdvertisementVisibility");
            var isVisible = IsLoggedInToMultipleAccounts ||
                HasError[_IsCheckingUserCredentialsChangedArgs.PropertyName] ||
                HasError[_IsGettingUserWebDriveFoldersChangedArgs.PropertyName];
            if(isVisible) {
                if(AdvertVM.IsVisible) {
                    AdvertVM.Stop();
                    AdvertVM.IsVisible = false;
                }
            } else {
                if(!AdvertVM.IsVisible) {
                    AdvertVM.Start();
                    AdvertVM.IsVisible = true;
                }
            }
        }

        /// <summary>
        /// Records the error through the base class, then recomputes advert visibility, because
        /// recorded errors are one of its inputs.
        /// </summary>
        internal virtual void SetError(string propertyName, string error) {
            Trace.LogEnter("ChangeUserVM", "SetError", "{0}, {1}", new object[] { propertyName, error });
            base.SetError(propertyName, error);
            UpdateAdvertisementVisibility();
        }
    }
}
