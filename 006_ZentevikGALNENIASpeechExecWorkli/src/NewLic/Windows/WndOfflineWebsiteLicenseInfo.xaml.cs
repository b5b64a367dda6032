/*
 * Code-behind for the offline website license info window. It loads its XAML controls and binds
 * them to the given view model; it derives from WndBase and sets no help id.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndOfflineWebsiteLicenseInfo : WndBase
    {
        public WndOfflineWebsiteLicenseInfo(OfflineWebsiteLicenseInfoVM vm)
        {
            Trace.LogEnter(nameof(WndOfflineWebsiteLicenseInfo), nameof(WndOfflineWebsiteLicenseInfo));

            InitializeComponent();
            this.DataContext = vm;
        }
    }
}
