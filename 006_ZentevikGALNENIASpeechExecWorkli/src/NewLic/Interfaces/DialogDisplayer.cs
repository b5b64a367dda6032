using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces
{
    /// <summary>
    /// Shows the licensing windows (WPF) modally.
    /// </summary>
    public class DialogDisplayer : IDialogDisplayer
    {
        /// <summary>
        /// Creates the window of type TWnd for the view model, shows it modally and returns its
        /// dialog result.
        /// </summary>
        public virtual bool? ShowDialog<TWnd>(object viewModel)
        {
            Trace.LogEnter(nameof(DialogDisplayer), nameof(ShowDialog), "{0}", typeof(TWnd).Name);
            return Show(typeof(TWnd), viewModel);
        }

        /// <summary>
        /// Shows the window of the view model's type modally; a view model that asks to close
        /// closes it.
        /// </summary>
        public virtual bool? ShowDialog(object viewModel)
        {
            Trace.LogEnter(nameof(DialogDisplayer), nameof(ShowDialog), "{0}", viewModel.GetType().Name);
            return Show(GetWindowsOfViewModels()[viewModel.GetType()], viewModel);
        }

        /// <summary>The window of each licensing view model (made when asked, so loading this class needs no WPF).</summary>
        private static Dictionary<Type, Type> GetWindowsOfViewModels()
        {
            return new Dictionary<Type, Type>
            {
                { typeof(ProgressVM), typeof(WndProgress) },
                { typeof(LicenseActivationVM), typeof(WndLicenseActivation) },
                { typeof(ProductInfoVM), typeof(WndProductInfo) },
                { typeof(ProductKeyModifierVM), typeof(WndProductKeyModifier) },
                { typeof(ResponseCodeInputVM), typeof(WndResponseCodeInput) },
                { typeof(StartupActivationVM), typeof(WndStartupActivation) },
                { typeof(OfflineWebsiteLicenseInfoVM), typeof(WndOfflineWebsiteLicenseInfo) },
                { typeof(RegisterLicenseVM), typeof(WndRegisterLicense) },
                { typeof(WarningNoRemainingActivationsVM), typeof(WndWarningNoRemainingActivations) },
                { typeof(WarningOneRemainingActivationVM), typeof(WndWarningOneRemainingActivation) },
                { typeof(WarningSkipRegistrationVM), typeof(WndWarningSkipRegistration) }
            };
        }

        private static bool? Show(Type windowType, object viewModel)
        {
            var window = (System.Windows.Window)Activator.CreateInstance(windowType, viewModel);
            Action<bool?> close = result =>
            {
                if (result.HasValue)
                    window.DialogResult = result;
                else
                    window.Close();
            };
            var dialog = viewModel as DialogVMBase;
            if (dialog != null)
                dialog.RequestClose += close;
            var progress = viewModel as ProgressVM;
            if (progress != null)
                progress.RequestClose += close;
            return window.ShowDialog();
        }
    }
}
