using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Threading;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.WebDriveServer;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// Activation page of the account wizard: an activation id (from the invitation) is checked
    /// with the broker, which tells the account; the user's password then activates it, and the
    /// account's folders and service settings are fetched like after a login.
    /// </summary>
    public class ActivationVM : ValidationObservableObject
    {
        private const string ActivationErrorId = "ActivationId";

        private static readonly PropertyChangedEventArgs _IsActivationIdValidChangedArgs = CreateArgs<ActivationVM>(o => o.IsActivationIdValid);
        private static readonly PropertyChangedEventArgs _IsBusyChangedArgs = CreateArgs<ActivationVM>(o => o.IsBusy);

        private readonly Dispatcher _dispatcher;
        private bool _isActivationIdValid;
        private bool _isBusy;
        private string _regionalServiceBaseUrl;

        /// <summary>
        /// Finished when the account is activated and its settings are fetched.
        /// </summary>
        public event Action ActivationFinished;

        /// <summary>
        /// Activation with an id the user types in.
        /// </summary>
        public ActivationVM(UserRole role, Dispatcher dispatcher)
            : this(0, Guid.Empty, role, dispatcher)
        {
        }

        /// <summary>
        /// Activation with the account and activation id the invitation gave.
        /// </summary>
        public ActivationVM(int accountId, Guid activationId, UserRole role, Dispatcher dispatcher)
        {
            Trace.LogEnter("ActivationVM", "ActivationVM", "{0}, {1}", accountId, activationId);
            _dispatcher = dispatcher;
            AccountId = accountId;
            ActivationId = activationId;
            UserRole = role;
            ConnectionTimeOut = ObjectFactory.GetInstance<AzureControllerConfigurationHelper>().GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();
            ValidateCommand = new RelayCommand(() => ValidateActivationId());
            ActivateCommand = new RelayCommand(() => Activate(), () => IsActivationIdValid && !IsBusy && !string.IsNullOrEmpty(Password))
                .ListenOn(this, x => x.IsActivationIdValid, dispatcher)
                .ListenOn(this, x => x.IsBusy, dispatcher);
        }

        /// <summary>Seconds a service call may take.</summary>
        public int ConnectionTimeOut { get; set; }

        /// <summary>Role the account is activated for.</summary>
        public UserRole UserRole { get; private set; }

        /// <summary>Activation id of the invitation.</summary>
        public Guid ActivationId { get; set; }

        /// <summary>Subscription of the account; 0 until the broker tells it.</summary>
        public int AccountId { get; private set; }

        /// <summary>Subscription name.</summary>
        public string AccountName { get; private set; }

        /// <summary>E-mail of the account.</summary>
        public string Email { get; private set; }

        /// <summary>Password the user gives for the account.</summary>
        public string Password { get; set; }

        /// <summary>True when the subscription is suspended.</summary>
        public bool IsAccountSuspended { get; private set; }

        /// <summary>Session data the activation returned (the blob password).</summary>
        public string SessionInfo { get; private set; }

        /// <summary>The account's folders, once fetched.</summary>
        public UserSettingsContext UserWebDriveFolders { get; private set; }

        /// <summary>The account's transcription service settings, once fetched.</summary>
        public TranscriptionServiceAccountSettingsContext TranscriptionServiceAccountSettings { get; private set; }

        /// <summary>The account's speech recognition settings, once fetched.</summary>
        public NdevSrSettingsContext NdevSrSettings { get; private set; }

        /// <summary>Checks the activation id.</summary>
        public RelayCommand ValidateCommand { get; private set; }

        /// <summary>Activates the account.</summary>
        public RelayCommand ActivateCommand { get; private set; }

        /// <summary>True when the broker knows the activation id.</summary>
        public bool IsActivationIdValid
        {
            get { return _isActivationIdValid; }
            private set
            {
                if (_isActivationIdValid != value)
                {
                    _isActivationIdValid = value;
                    RaisePropertyChanged(_IsActivationIdValidChangedArgs);
                }
            }
        }

        /// <summary>True while a service call runs.</summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                if (_isBusy != value)
                {
                    _isBusy = value;
                    RaisePropertyChanged(_IsBusyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Asks the broker for the account of the activation id; sets the account's data, or the
        /// error.
        /// </summary>
        public virtual void ValidateActivationId()
        {
            Trace.LogEnter("ActivationVM", "ValidateActivationId");
            IsActivationIdValid = RunServiceCall(() =>
            {
                var azureController = ObjectFactory.GetInstance<AzureController>();
                PreActivationDetailsContext details = AccountId > 0
                    ? azureController.GetSubscriptionForActivation(AccountId, ActivationId, (int)UserRole)
                    : azureController.GetSubscriptionForActivationWihoutId(ActivationId, (int)UserRole);
                AccountId = details.SubscriptionId;
                AccountName = details.SubscriptionName;
                Email = details.Email;
                IsAccountSuspended = details.IsSuspended;
                _regionalServiceBaseUrl = details.RegionalServiceBaseUrl;
            });
        }

        /// <summary>
        /// Activates the account with the password, then fetches its folders and service settings
        /// and raises <see cref="ActivationFinished"/>.
        /// </summary>
        public virtual void Activate()
        {
            Trace.LogEnter("ActivationVM", "Activate");
            bool activated = RunServiceCall(() =>
            {
                var azureController = ObjectFactory.GetInstance<AzureController>();
                SessionInfo = azureController.GetSELiveActivationClient(_regionalServiceBaseUrl).Activate(AccountId, ActivationId, Password).SessionInfo;
                var behavior = new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(AccountId, Email, Encryption.I.EncryptString(Password), UserRole)));
                SELiveService service = azureController.GetSELiveServiceClient(_regionalServiceBaseUrl, behavior);
                UserWebDriveFolders = service.GetUserSettings(Email, UserRole);
                TranscriptionServiceAccountSettings = service.GetTranscriptionServiceAccountSettings();
                NdevSrSettings = service.GetNdevSrSettings();
            });
            if (activated && ActivationFinished != null)
            {
                Action finished = () => ActivationFinished();
                if (_dispatcher != null)
                {
                    _dispatcher.Invoke(finished);
                }
                else
                {
                    finished();
                }
            }
        }

        private bool RunServiceCall(Action call)
        {
            ClearError(ActivationErrorId);
            IsBusy = true;
            try
            {
                var task = Task.Factory.StartNew(call);
                if (!ObjectFactory.GetInstance<TaskHelper>().WaitForTaskToFinish(task, ConnectionTimeOut))
                {
                    task.IgnoreExceptions();
                    SetError(ActivationErrorId, Properties.Resources.ErrorServiceCallTimeOut);
                    return false;
                }
                if (task.IsFaulted)
                {
                    Trace.LogError(task.Exception);
                    SetError(ActivationErrorId, Properties.Resources.ErrorUnknownError);
                    return false;
                }
                return true;
            }
            finally
            {
                IsBusy = false;
            }
        }
    }
}
