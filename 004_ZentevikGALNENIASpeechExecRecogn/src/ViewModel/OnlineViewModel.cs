using System;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Enums;
using global::SpeechExec.Recognition.Settings.UI.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// The view model of the live dictation editor. Plainest form; the on-line recognition issue
    /// completes it.
    /// </summary>
    public class OnlineViewModel
    {
        private bool _isSMAOutOfRangeHandled = true;

        /// <summary>Raised to switch the SpeechMike light on or off.</summary>
        public event Action<bool> SpeechMikeLedOnOff;

        /// <summary>The recognition state.</summary>
        public RecognitionState CurrentState { get; set; }

        /// <summary>The state being entered.</summary>
        public RecognitionState NextState { get; set; }

        /// <summary>Whether the document is read-only.</summary>
        public bool IsReadOnly { get; set; }

        /// <summary>Whether the last out-of-range notice was acknowledged.</summary>
        public bool IsSMAOutOfRangeHandled
        {
            get { return _isSMAOutOfRangeHandled; }
        }

        /// <summary>The SpeechMike went out of range.</summary>
        public void OnSMAOutOfRange()
        {
            _isSMAOutOfRangeHandled = false;
        }

        /// <summary>The out-of-range notice was acknowledged.</summary>
        public void OnSMAOutOfRangeHandled()
        {
            _isSMAOutOfRangeHandled = true;
        }

        /// <summary>Carries out a SpeechMike function.</summary>
        public void ProcessSpeechMikeAction(RecorderToolbarItems item, bool isRecordStandbyEnabled)
        {
            Trace.LogEnter("OnlineViewModel", "ProcessSpeechMikeAction", "{0}", item);
        }

        /// <summary>Carries out an editor function.</summary>
        public void ExecuteFunctionality(RTFToolbarItems item, bool value)
        {
            Trace.LogEnter("OnlineViewModel", "ExecuteFunctionality", "{0}", item);
        }

        /// <summary>Sends a spoken command to the engine.</summary>
        public void Mimic(string command)
        {
            Trace.LogEnter("OnlineViewModel", "Mimic", "{0}", command);
        }

        /// <summary>Stops the dictation.</summary>
        public void StopAsync()
        {
            Trace.LogEnter("OnlineViewModel", "StopAsync");
            NextState = RecognitionState.Stopped;
        }

        /// <summary>Switches the SpeechMike light.</summary>
        protected void OnSpeechMikeLedOnOff(bool on)
        {
            Action<bool> handler = SpeechMikeLedOnOff;
            if (handler != null)
            {
                handler(on);
            }
        }
    }
}
