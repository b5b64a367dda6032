using System;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The start without a valid licence: activate now, finish a pending offline activation with
    /// the response code, go on with the trial while it runs, or quit. The dialog result is true
    /// only when the program may go on.
    /// </summary>
    public class StartupActivationVM : DialogVMBase
    {
        /// <summary>The choices for the product with the base feature of the started program.</summary>
        public StartupActivationVM(ProductInfo product, CustomerInfo customerInfo)
        {
            Trace.LogEnter(nameof(StartupActivationVM), nameof(StartupActivationVM));
            Product = product;
            CustomerInfo = customerInfo ?? new CustomerInfo();
            ActivateCommand = new RelayCommand(Activate);
            EnterResponseCodeCommand = new RelayCommand(EnterResponseCode, () => IsResponseCodeAvailable);
            ContinueTrialCommand = new RelayCommand(() => Close(true), () => IsTrialAvailable);
            QuitCommand = new RelayCommand(() => Close(false));
        }

        /// <summary>The product to license.</summary>
        public ProductInfo Product { get; private set; }

        /// <summary>The customer whose data go with an activation.</summary>
        public CustomerInfo CustomerInfo { get; private set; }

        /// <summary>The trial runs: the program may go on without activation.</summary>
        public bool IsTrialAvailable => Product.State == LicenseState.Trial && !Product.IsExpired;

        /// <summary>Days left in the trial (0 without a running trial).</summary>
        public int RemainingTrialDays => IsTrialAvailable ? Product.RemainingDays : 0;

        /// <summary>An offline activation is pending and waits for the response code.</summary>
        public bool IsResponseCodeAvailable => Product.State == LicenseState.ActivationPending;

        /// <summary>Opens the activation.</summary>
        public RelayCommand ActivateCommand { get; private set; }

        /// <summary>Opens the entry of the response code.</summary>
        public RelayCommand EnterResponseCodeCommand { get; private set; }

        /// <summary>Goes on with the trial.</summary>
        public RelayCommand ContinueTrialCommand { get; private set; }

        /// <summary>Quits the program.</summary>
        public RelayCommand QuitCommand { get; private set; }

        private void Activate()
        {
            Trace.LogEnter(nameof(StartupActivationVM), nameof(Activate));
            var activation = new LicenseActivationVM(Product, CustomerInfo);
            if (DialogDisplayer.ShowDialog(activation) == true || activation.Result == true)
                CloseIfLicensed();
        }

        private void EnterResponseCode()
        {
            Trace.LogEnter(nameof(StartupActivationVM), nameof(EnterResponseCode));
            var input = new ResponseCodeInputVM(Product);
            if (DialogDisplayer.ShowDialog(input) == true || input.Result == true)
                CloseIfLicensed();
        }

        /// <summary>Closes with true when the product now has a licence the program can run with.</summary>
        private void CloseIfLicensed()
        {
            Trace.LogEnter(nameof(StartupActivationVM), nameof(CloseIfLicensed), "{0}", Product.State);
            RaisePropertyChanged(nameof(IsTrialAvailable));
            RaisePropertyChanged(nameof(IsResponseCodeAvailable));
            if ((Product.State == LicenseState.Activated || Product.State == LicenseState.Demo || Product.State == LicenseState.Trial) && !Product.IsExpired)
                Close(true);
        }
    }
}
