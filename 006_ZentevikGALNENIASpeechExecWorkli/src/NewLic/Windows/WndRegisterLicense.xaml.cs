/*
 * Code-behind for the license registration dialog. It builds its XAML controls and binds them to
 * the given RegisterLicenseVM; although it derives from WndBaseWithHelp, it assigns no help id.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndRegisterLicense : WndBaseWithHelp
    {
        public WndRegisterLicense(RegisterLicenseVM vm) : base()
        {
            Trace.LogEnter(nameof(WndRegisterLicense), nameof(WndRegisterLicense));

            InitializeComponent();
            this.DataContext = vm;
        }
    }
}
