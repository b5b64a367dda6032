/*
 * Code-behind for the product key modifier dialog. After building its XAML controls, it binds them
 * to the given ProductKeyModifierVM and assigns help id 129.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using SpExec.Core.UI.Wpf.Windows;


namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Windows
{
    public partial class WndProductKeyModifier : WndBaseWithHelp
    {
        public WndProductKeyModifier(ProductKeyModifierVM vm) : base()
        {
            Trace.LogEnter(nameof(WndProductKeyModifier), nameof(WndProductKeyModifier));

            InitializeComponent();
            this.DataContext = vm;

            HelpId = 129;
        }
    }
}
