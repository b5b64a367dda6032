using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// One activation is left for the product key: the warning shown after an activation left only one.
    /// </summary>
    public class WarningOneRemainingActivationVM : DialogVMBase
    {
        /// <summary>The warning with its text.</summary>
        public WarningOneRemainingActivationVM()
        {
            Trace.LogEnter(nameof(WarningOneRemainingActivationVM), nameof(WarningOneRemainingActivationVM));
            Message = Strings.TextEmergencyLicenseInfo;
            OkCommand = new RelayCommand(() => Close(true));
        }

        /// <summary>The warning text.</summary>
        public string Message { get; private set; }

        /// <summary>Closes the warning.</summary>
        public RelayCommand OkCommand { get; private set; }
    }
}
