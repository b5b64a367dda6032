/*
 * Code-behind for the license activation dialog, which WndLicenseInfo opens through
 * IDialogDisplayer. It builds the XAML controls, binds them to the given view model and sets help
 * id 130.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndLicenseActivation : WndBaseWithHelp
    {
        public WndLicenseActivation (LicenseActivationVM vm) : base()
        {
            Trace.LogEnter(nameof(WndLicenseActivation), nameof(WndLicenseActivation));

            InitializeComponent();
            this.DataContext = vm;

            HelpId = 130;
        }
    }
}
