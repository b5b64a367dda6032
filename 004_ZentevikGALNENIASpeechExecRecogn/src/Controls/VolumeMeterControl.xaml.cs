/*
 * Code-behind for the WPF volume meter control. Construction writes a Debug trace entry, then
 * InitializeComponent loads the control's XAML-defined content.
 */
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Controls
{
    /// <summary>
    /// Interaction logic for VolumeMeterControl.xaml
    /// </summary>
    public partial class VolumeMeterControl : UserControl
    {
        public VolumeMeterControl()
        {
            Trace.LogEnter(nameof(VolumeMeterControl), nameof(VolumeMeterControl));
            InitializeComponent();
        }
    }
}
