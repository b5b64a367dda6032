using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Zentevik.GALNENIA.SpeechExec;
using SpeechExec.Core.UI;
using SpExec.Recorder.Types.Audio;
using SpExec.Recorder.Types.UI;
using SpExec.Recorder.UI.Wpf.Mvvm;

namespace SpExec.Recorder.UI.Wpf.Controls
{
    /// <summary>
    /// The recorder surface: menus, position bar with spoken instruction markers and selection,
    /// volume meters, transport and custom buttons, bound to a <see cref="RecorderVM"/>.
    /// </summary>
    public partial class RecorderControl : UserControl
    {
        private LayoutVM _layoutVM;

        /// <summary>
        /// Creates the control.
        /// </summary>
        public RecorderControl()
        {
            Trace.LogEnter("RecorderControl", "RecorderControl");
            InitializeComponent();
            DataContextChanged += RecorderControl_DataContextChanged;
        }

        private void RecorderControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            Trace.LogEnter("RecorderControl", "RecorderControl_DataContextChanged");
            if (_layoutVM != null)
            {
                _layoutVM.HostFunctionRequested -= LayoutVM_HostFunctionRequested;
            }
            var recorderVM = e.NewValue as RecorderVM;
            _layoutVM = recorderVM == null ? null : recorderVM.LayoutVM;
            if (_layoutVM != null)
            {
                _layoutVM.HostFunctionRequested += LayoutVM_HostFunctionRequested;
            }
        }

        /// <summary>
        /// Carries out the menu entries that need the window: the audio settings dialog gets the
        /// window as its parent, help is shown by the window.
        /// </summary>
        private void LayoutVM_HostFunctionRequested(RecorderMenuItem item)
        {
            Trace.LogEnter("RecorderControl", "LayoutVM_HostFunctionRequested", "{0}", item);
            Window window = Window.GetWindow(this);
            if (item == RecorderMenuItem.AudioSettings && window != null)
            {
                _layoutVM.AudioVM.AudioSettingsCommand.Execute(new WindowInteropHelper(window));
            }
            else if (item == RecorderMenuItem.Help && window is IHelp)
            {
                ((IHelp)window).ShowHelp();
            }
        }

        /// <summary>
        /// A click on a spoken instruction marker selects it.
        /// </summary>
        private void SpokenInstruction_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Trace.LogEnter("RecorderControl", "SpokenInstruction_MouseLeftButtonDown");
            var instruction = ((FrameworkElement)sender).DataContext as SpokenInstruction;
            if (instruction != null && _layoutVM != null)
            {
                _layoutVM.AudioVM.SelectSpokenInstructionCommand.Execute(instruction);
                e.Handled = true;
            }
        }
    }
}
