/*
 * Code-behind for the skip-registration warning. It builds its XAML controls and binds them to the
 * given view model.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningSkipRegistration : WndBase
    {
        public WndWarningSkipRegistration(WarningSkipRegistrationVM vm)
        {
            this.InitializeComponent();
            this.DataContext = vm;
        }
    }
}
