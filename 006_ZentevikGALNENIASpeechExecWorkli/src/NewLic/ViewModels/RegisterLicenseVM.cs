using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels.RegisterLicensePages;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The registration wizard: why register, privacy and consent, user demographics. Finish
    /// validates the demographics and writes them (encrypted) to the product information file;
    /// skipping asks first and leaves the product unregistered.
    /// </summary>
    public class RegisterLicenseVM : DialogVMBase
    {
        /// <summary>Index of the first page (why register).</summary>
        public const int WhyRegisterPage = 0;

        /// <summary>Index of the privacy and consent page.</summary>
        public const int PrivacyAndConsentPage = 1;

        /// <summary>Index of the user demographics page.</summary>
        public const int UserDemographicsPage = 2;

        private readonly UserDemographicsHelper _demographicsHelper;
        private readonly EULAProductInfo _productInfo;
        private int _currentPage;
        private bool _needToRegister;

        /// <summary>
        /// The wizard; with an expired licence the registration can't be skipped, an update of the
        /// registration starts at the privacy page.
        /// </summary>
        public RegisterLicenseVM(bool isLicenseExpired, bool updateRegistrationInfo)
        {
            Trace.LogEnter(nameof(RegisterLicenseVM), nameof(RegisterLicenseVM));
            IsSkipAllowed = !isLicenseExpired;
            _demographicsHelper = CreateDemographicsHelper();
            _productInfo = _demographicsHelper.ReadUserDemographicsFile();

            WhyRegister = new WhyRegisterVM();
            WhyRegister.WantToRegisterChanged += () => CurrentPage = PrivacyAndConsentPage;
            PrivacyAndConsent = new PrivacyAndConsentVM(updateRegistrationInfo, updateRegistrationInfo, _productInfo.AcceptAdvertisements);
            PrivacyAndConsent.AcceptConditionsChanged += () => NextCommand.RaiseCanExecuteChanged();
            UserDemographics = new UserDemographicsVM(_productInfo.RegInfo);

            NextCommand = new RelayCommand(Next, CanGoNext);
            BackCommand = new RelayCommand(() => CurrentPage--, () => CurrentPage > (updateRegistrationInfo ? PrivacyAndConsentPage : WhyRegisterPage));
            SkipCommand = new RelayCommand(Skip, () => IsSkipAllowed);
            CurrentPage = updateRegistrationInfo ? PrivacyAndConsentPage : WhyRegisterPage;
        }

        /// <summary>The first page.</summary>
        public WhyRegisterVM WhyRegister { get; private set; }

        /// <summary>The privacy and consent page.</summary>
        public PrivacyAndConsentVM PrivacyAndConsent { get; private set; }

        /// <summary>The user demographics page.</summary>
        public UserDemographicsVM UserDemographics { get; private set; }

        /// <summary>The registration may be skipped.</summary>
        public bool IsSkipAllowed { get; private set; }

        /// <summary>The page shown (0 to 2).</summary>
        public int CurrentPage
        {
            get => _currentPage;
            set
            {
                _currentPage = value;
                RaisePropertyChanged(nameof(CurrentPage));
                NextCommand?.RaiseCanExecuteChanged();
                BackCommand?.RaiseCanExecuteChanged();
            }
        }

        /// <summary>The user registered: the data go to the registration service with the activation.</summary>
        public bool NeedToRegister
        {
            get => _needToRegister;
            private set { _needToRegister = value; RaisePropertyChanged(nameof(NeedToRegister)); }
        }

        /// <summary>Goes to the next page; on the last page validates and registers.</summary>
        public RelayCommand NextCommand { get; private set; }

        /// <summary>Goes to the page before.</summary>
        public RelayCommand BackCommand { get; private set; }

        /// <summary>Skips the registration (after the warning).</summary>
        public RelayCommand SkipCommand { get; private set; }

        /// <summary>The helper that reads and writes the product information file.</summary>
        protected virtual UserDemographicsHelper CreateDemographicsHelper()
        {
            return new UserDemographicsHelper();
        }

        private bool CanGoNext()
        {
            return CurrentPage != PrivacyAndConsentPage
                || (PrivacyAndConsent.AcceptActivationStorage && PrivacyAndConsent.AcceptSupportPurposes);
        }

        private void Next()
        {
            Trace.LogEnter(nameof(RegisterLicenseVM), nameof(Next), "{0}", CurrentPage);
            if (CurrentPage < UserDemographicsPage)
            {
                CurrentPage++;
                return;
            }
            if (!UserDemographics.ValidateFields())
            {
                return;
            }
            _productInfo.RegInfo = UserDemographics.RegInfo;
            _productInfo.AcceptAdvertisements = PrivacyAndConsent.AcceptAdvertisements;
            _demographicsHelper.WriteUserDemographicsFile(_productInfo);
            NeedToRegister = true;
            Close(true);
        }

        private void Skip()
        {
            Trace.LogEnter(nameof(RegisterLicenseVM), nameof(Skip));
            var warning = new WarningSkipRegistrationVM();
            if (DialogDisplayer.ShowDialog(warning) == true || warning.Result == true)
            {
                NeedToRegister = false;
                Close(false);
            }
        }
    }
}
