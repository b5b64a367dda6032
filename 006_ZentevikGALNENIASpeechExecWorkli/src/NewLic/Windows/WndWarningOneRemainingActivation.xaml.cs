/*
 * Code-behind for the one-remaining-activation warning. It builds the XAML controls and binds them
 * to the given view model.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningOneRemainingActivation : WndBase
    {
        public WndWarningOneRemainingActivation(WarningOneRemainingActivationVM vm)
        {
            this.InitializeComponent();
            this.DataContext = vm;
        }
    }
}
