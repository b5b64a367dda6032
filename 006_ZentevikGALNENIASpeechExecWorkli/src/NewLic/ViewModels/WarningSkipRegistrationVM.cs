using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// The warning before the registration is skipped: Skip confirms (result true), Back returns to
    /// the registration (result false).
    /// </summary>
    public class WarningSkipRegistrationVM : DialogVMBase
    {
        /// <summary>The warning.</summary>
        public WarningSkipRegistrationVM()
        {
            Trace.LogEnter(nameof(WarningSkipRegistrationVM), nameof(WarningSkipRegistrationVM));
            SkipCommand = new RelayCommand(() => Close(true));
            BackCommand = new RelayCommand(() => Close(false));
        }

        /// <summary>Skips the registration.</summary>
        public RelayCommand SkipCommand { get; private set; }

        /// <summary>Goes back to the registration.</summary>
        public RelayCommand BackCommand { get; private set; }
    }
}
