using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;
using SpExec.Controls.Wpf.Common.ViewModels;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Recorder.Types.Audio;




namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    ///   The volume meter of the correction window: one mono meter, labelled with the player's audio state.
    /// </summary>
    public class CorrectionVolumeMeterVM : ObservableObject
    {
        private SpExec.Recorder.Types.Audio.AudioState _state;

        private static readonly PropertyChangedEventArgs _StateChangedArgs = ObservableObject.CreateArgs<CorrectionVolumeMeterVM>(o => o.State);
        private static readonly PropertyChangedEventArgs _LocalizedStateTextChangedArgs = ObservableObject.CreateArgs<CorrectionVolumeMeterVM>(o => o.LocalizedStateText);

        /// <summary>
        ///   Initializes a new instance of the <see cref = "CorrectionVolumeMeterVM" /> class.
        /// </summary>
        internal CorrectionVolumeMeterVM()
        {
            Trace.LogEnter("CorrectionVolumeMeterVM", "CorrectionVolumeMeterVM");

            // instanciate the VolumeVM
            this.VolumeVM = new VolumeVM();
            // The correction meter shows a single mono track.
            this.VolumeVM.Channel = VolumeChannel.VolumeMonoTrack;

            // Changes to State are also announced for IsRecordingState, which is why that property
            // is marked as not notifying itself.
            this.AddPropertyDependecy(this, x => x.State, x => x.IsRecordingState);
        }

        /// <summary>
        /// Gets or sets the volume view model.
        /// </summary>
        /// <value>The volume view model.</value>
        [NotNotifyProperty]
        public VolumeVM VolumeVM { get; private set; }

        /// <summary>
        ///   Gets or sets the State.
        /// </summary>
        /// <value>The State. </value>
        public AudioState State
        {
            get { return this._state; }
            set
            {
                if (this._state != value)
                {
                    this._state = value;
                    this.RaisePropertyChanged(_StateChangedArgs);
                    // LocalizedStateText is computed from State and has no field of its own, so
                    // its change is raised here alongside State; dropping this line would leave
                    // the label showing the previous state.
                    this.RaisePropertyChanged(_LocalizedStateTextChangedArgs);
                }
            }
        }

        /// <summary>
        ///   Gets  localized state text.
        /// </summary>
        /// <value>The  localized state text. </value>
        [NotNotifyProperty]
        public string LocalizedStateText
        {
            get { return this.GetLocalizedStateText(); }
        }

     
        /// <summary>
        ///   Gets a value indicating whether [is recording state].
        /// </summary>
        /// <value>
        ///   <c> true </c> if [is recording state]; otherwise, <c> false </c>.
        /// </value>
        [NotNotifyProperty]
        public bool IsRecordingState
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// Maps the audio state to a recognition state and returns its localized, upper-case label,
        /// or an empty string when the state has no label.
        /// </summary>
        private string GetLocalizedStateText()
        {
            Trace.LogEnter("CorrectionVolumeMeterVM", "GetLocalizedStateText");
            RecognitionState recognitionState = RecognitionState.None;
            
            switch (this.State)
            {
                case AudioState.Recording:
                    recognitionState = RecognitionState.Recording;
                    break;
                case AudioState.Playing:
                    // Playback is shown with the Dictating label rather than a playing label.
                    recognitionState = RecognitionState.Dictating;
                    break;
                case AudioState.Stopped:
                    recognitionState = RecognitionState.Stopped;
                    break;
                case AudioState.Paused:
                    recognitionState = RecognitionState.Paused;
                    break;
                // Any other audio state maps to None, which yields an empty label.
                default:
                    break;
            }

            if (recognitionState != RecognitionState.None)
            {
                // The resource key is built from the enum name in upper case, e.g.
                // RecognitionState.Paused gives "AUDIO_STATE_PAUSED", so renaming an enum member
                // also requires renaming its resource keys.
                string stateText = ToolbarStrings.ResourceManager.GetString("AUDIO_STATE_" + recognitionState.ToString().ToUpperInvariant());
                if (stateText == null)
                {
                    return string.Empty;
                }
                // Labels longer than 20 characters are replaced by the SHORT_ resource for the
                // same state so the meter label stays short; the short text is not length-checked
                // again.
                if (stateText.Length > 20)
                {
                    stateText = ToolbarStrings.ResourceManager.GetString("SHORT_AUDIO_STATE_" + recognitionState.ToString().ToUpperInvariant());
                }
                return stateText.ToUpper();
            }
            else
            {
                return string.Empty;   
            }
            
        }
        
    }
}
