/*
 * Code-behind for the response code input window, derived from WndBase. It builds its XAML
 * controls and makes the given ResponseCodeInputVM their data context.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndResponseCodeInput : WndBase
    {
        public WndResponseCodeInput(ResponseCodeInputVM vm)
        {
            Trace.LogEnter(nameof(WndResponseCodeInput), nameof(WndResponseCodeInput));

            InitializeComponent();
            this.DataContext = vm;
        }
    }
}
