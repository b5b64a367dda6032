/*
 * Code-behind for the no-remaining-activations warning, bound to its view model. Its only handler,
 * Hyperlink_Click, opens a fixed web page through ProcessHelper.
 */
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndWarningNoRemainingActivations : WndBase
    {
        public WndWarningNoRemainingActivations(WarningNoRemainingActivationsVM vm)
        {
            this.InitializeComponent();
            this.DataContext = vm;
        }

        /// <summary>
        /// The page address is fixed in code and not taken from the view model.
        /// </summary>
        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            Trace.LogEnter(nameof(WndWarningNoRemainingActivations), nameof(Hyperlink_Click));

            new ProcessHelper().Start(@"https://www.dictation.example/support/where-to-buy/");
        }
    }
}
