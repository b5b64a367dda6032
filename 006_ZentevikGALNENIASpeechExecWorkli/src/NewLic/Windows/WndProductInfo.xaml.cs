/*
 * Code-behind for the product info window. It loads the XAML controls, binds them to the given
 * ProductInfoVM and sets help id 131, the same one WndLicenseInfo uses.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndProductInfo : WndBaseWithHelp
    {
        public WndProductInfo(ProductInfoVM productInfoVM)
        {
            Trace.LogEnter(nameof(WndProductInfo), nameof(WndProductInfo));

            InitializeComponent();
            DataContext = productInfoVM;

            HelpId = 131;
        }
    }
}
