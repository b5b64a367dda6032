using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// No more activations are left for the product key: the warning shown after an activation used the last one.
    /// </summary>
    public class WarningNoRemainingActivationsVM : DialogVMBase
    {
        /// <summary>The warning with its text.</summary>
        public WarningNoRemainingActivationsVM()
        {
            Trace.LogEnter(nameof(WarningNoRemainingActivationsVM), nameof(WarningNoRemainingActivationsVM));
            Message = Strings.TextNoMoreActivationsAvailable;
            OkCommand = new RelayCommand(() => Close(true));
        }

        /// <summary>The warning text.</summary>
        public string Message { get; private set; }

        /// <summary>Closes the warning.</summary>
        public RelayCommand OkCommand { get; private set; }
    }
}
