/*
 * View model for the recognition volume meter. It owns a mono VolumeVM and a RecognitionState, and
 * keeps the volume at zero whenever the state is not Recording, both when the state changes and
 * whenever the volume value changes afterwards. It also exposes the state as localized upper-case
 * text from the toolbar resources, and as an IsRecordingState flag that covers recording and
 * pausing.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources;
using SpExec.Controls.Wpf.Common.ViewModels;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    public class RecognitionVolumeMeterVM : ObservableObject
    {
        public RecognitionVolumeMeterVM()
        {
            Trace.LogEnter(nameof(RecognitionVolumeMeterVM), nameof(RecognitionVolumeMeterVM));
            // Initialize is virtual and called from the constructor, so an override runs before
            // any derived constructor body has set its fields.
            Initialize();
        }

        protected virtual void Initialize()
        {
            Trace.LogEnter(nameof(RecognitionVolumeMeterVM), nameof(Initialize));
            VolumeVM = new VolumeVM();
            VolumeVM.Channel = VolumeChannel.Mono;
            ((ObservableObject)VolumeVM).PropertyChanged += delegate(Object s, System.ComponentModel.PropertyChangedEventArgs e)
            {
                // Volume updates arriving outside Recording are overwritten with zero, keeping the
                // meter flat while idle or paused.
                if (e.PropertyName == VolumeVM._ValueChangedArgs.PropertyName && State != RecognitionState.Recording)
                    VolumeVM.Value = 0;
            };

            this.AddPropertyDependecy(x => x.State, x => x.IsRecordingState);
        }

        private string GetLocalizedStateText()
        {
            Trace.LogEnter(nameof(RecognitionVolumeMeterVM), nameof(GetLocalizedStateText));

            RecognitionState state = State;
            // The resource key is the prefix plus the upper-cased state name; for example,
            // Recording gives AUDIO_STATE_RECORDING.
            string szAudioStateText = ToolbarStrings.ResourceManager.GetString("AUDIO_STATE_" + state.ToString().ToUpperInvariant());

            if (String.IsNullOrEmpty(szAudioStateText))
            {
                // Fallback if the state name is not defined in the resources
                state = RecognitionState.Unknown;
                szAudioStateText = ToolbarStrings.ResourceManager.GetString("AUDIO_STATE_" + state.ToString().ToUpperInvariant());
            }

            // Texts over 20 characters are swapped for the SHORT_ variant of the same state, which
            // may be the fallback state.
            if (szAudioStateText.Length > 20)
            {
                szAudioStateText = ToolbarStrings.ResourceManager.GetString("SHORT_AUDIO_STATE_" + state.ToString().ToUpperInvariant());
            }

            return szAudioStateText.ToUpper();
        }


        #region Lambda children cache                
        private static readonly PropertyChangedEventArgs _StateChangedArgs = CreateArgs<RecognitionVolumeMeterVM>(x => x.State);
        private static readonly PropertyChangedEventArgs _LocalizedStateTextChangedArgs = CreateArgs<RecognitionVolumeMeterVM>(x => x.LocalizedStateText);
        #endregion

        #region public properties
        [NotNotifyProperty]
        public virtual VolumeVM VolumeVM
        { get; set; }

        private RecognitionState _state;
        public virtual RecognitionState State 
        {
            get { return _state; }
            set
            {
                if (_state != value)
                {
                    _state = value;
                    // The volume is zeroed before change notifications go out, so State listeners
                    // already see the cleared meter.
                    if(_state != RecognitionState.Recording)
                        VolumeVM.Value = 0;

                    RaisePropertyChanged(_StateChangedArgs);
                    // LocalizedStateText is computed on every read, so its change has to be raised
                    // here alongside State.
                    RaisePropertyChanged(_LocalizedStateTextChangedArgs);
                }
            }
        }

        [NotNotifyProperty]
        public string LocalizedStateText { get { return GetLocalizedStateText(); } }

        [NotNotifyProperty]
        public bool IsRecordingState
        {
            get
            {
                // Pausing states count as recording here, although the volume is zeroed for every
                // state except Recording.
                return State == RecognitionState.Recording ||
                       State == RecognitionState.Pausing ||
                       State == RecognitionState.PausingWithoutUpdate;
            }
        }
        #endregion

    }
}
