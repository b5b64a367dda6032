/*
 * Groups the audio and layout view models passed to its constructor into one object; both are set
 * once and cannot be reassigned from outside.
 */
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm
{
    public class RecorderVM
    {
        public RecorderVM(AudioManagerVM audioVM, LayoutVM layoutVM)
        {
            Trace.LogEnter("RecorderVM", "RecorderVM");
            this.AudioVM = audioVM;
            this.LayoutVM = layoutVM;
        }

        public AudioManagerVM AudioVM { get; private set; }
        public LayoutVM LayoutVM { get; private set; }
    }
}
