/*
 * Backs the transcription service settings page in two modes. The setup constructor takes
 * availability flags and fills defaults: always ask, service enabled, title shown. The
 * configurator constructor reads availability and the current choices from DSAPPSETTINGS, and Save
 * writes the user's choices back. A private constructor shared by both creates the command and the
 * list of speaker-count options. Multi-speaker availability also sets its enabled flag, except for
 * the standard offline transcriber role.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Interfaces.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.Enums;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    public class TranscriptionServicePageVM : ObservableObject
    {
        /// <summary>
        /// Opened in the system handler by OpenTranscriptionServiceUrlCommand.
        /// </summary>
        public const string UrlTranscriptionServiceInfo = "http://www.dictation-service.example";

        private bool _IsTranscriptionServiceAvailable;
        private static readonly PropertyChangedEventArgs _IsTranscriptionServiceAvailableChangedArgs = CreateArgs<TranscriptionServicePageVM>(o => o.IsTranscriptionServiceAvailable);

        private bool _IsTranscriptionServiceEnabled;
        private static readonly PropertyChangedEventArgs _IsTranscriptionServiceEnabledChangedArgs = CreateArgs<TranscriptionServicePageVM>(o => o.IsTranscriptionServiceEnabled);

        /// <summary>
        /// Has no cached change args: its setter raises no change event for this name.
        /// </summary>
        private bool _IsMultiSpeakersTranscriptionAvailable;

        private bool _IsMultiSpeakersTranscriptionEnabled;
        private static readonly PropertyChangedEventArgs _IsMultiSpeakersTranscriptionEnabledChangedArgs = CreateArgs<TranscriptionServicePageVM>(o => o.IsMultiSpeakersTranscriptionEnabled);

        private NumberOfSpeakersOption _SelectedNumberOfSpeakersOption;
        private static readonly PropertyChangedEventArgs _SelectedNumberOfSpeakersOptionChangedArgs = CreateArgs<TranscriptionServicePageVM>(o => o.SelectedNumberOfSpeakersOption);

        /// <summary>
        /// Set only by the configurator constructor, and both Load and Save read it. It stays null
        /// in setup mode.
        /// </summary>
        private DSAPPSETTINGS _Model;

        #region Constructors

        private TranscriptionServicePageVM()
        {
            InitializeCommands();
            // Enum.GetValues returns an array whose runtime type is the enum array, so the cast
            // succeeds. It lists every NumberOfSpeakersOption value sorted by numeric value.
            NumberOfSpeakersOptions = (NumberOfSpeakersOption[])Enum.GetValues(typeof(NumberOfSpeakersOption));
        }

        /// <summary>
        /// Used in Setup mode
        /// </summary>
        /// <param name="transcriptionServiceAvailable"></param>
        /// <param name="multiSpeakersTranscriptionAvailable"></param>
        public TranscriptionServicePageVM(bool transcriptionServiceAvailable, bool multiSpeakersTranscriptionAvailable)
            : this()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "TranscriptionServicePageVM", "transcriptionServiceAvailable = {0}", transcriptionServiceAvailable);

            IsTranscriptionServiceAvailable = transcriptionServiceAvailable;
            // Runs after the service flag, and this setter may also set
            // IsMultiSpeakersTranscriptionEnabled. Assigning true here in setup mode usually
            // enables multi-speaker transcription as well.
            IsMultiSpeakersTranscriptionAvailable = multiSpeakersTranscriptionAvailable;
            SelectedNumberOfSpeakersOption = NumberOfSpeakersOption.AlwaysAsk;
            IsTranscriptionServiceEnabled = true;
            IsTitleVisible = true;
        }

        /// <summary>
        /// Used in Configurator
        /// </summary>
        /// <param name="model"></param>
        public TranscriptionServicePageVM(DSAPPSETTINGS model)
            : this()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "TranscriptionServicePageVM");

            _Model = model;

            // Missing account settings read as false, so the page then treats both features as
            // unavailable.
            IsTranscriptionServiceAvailable = _Model.APPSETTINGS.GetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", false);
            IsMultiSpeakersTranscriptionAvailable = _Model.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false);
            // IsTitleVisible raises no change event. It is therefore fixed in the constructors,
            // before any binding reads it or the combined properties below.
            IsTitleVisible = false;

            Load();
        }

        #endregion

        #region Properties

        public RelayCommand OpenTranscriptionServiceUrlCommand { get; private set; }
        public bool IsTitleVisible { get; private set; }

        public bool IsTranscriptionServiceAvailable
        {
            get { return _IsTranscriptionServiceAvailable; }
            set
            {
                if (_IsTranscriptionServiceAvailable != value)
                {
                    _IsTranscriptionServiceAvailable = value;
                    RaisePropertyChanged(_IsTranscriptionServiceAvailableChangedArgs);
                }
            }
        }

        /// <summary>
        /// Computed on each read. No change event is raised for this name by the setters shown, so
        /// a binding only sees the value it last read.
        /// </summary>
        public bool IsTranscriptionServiceAvailableAndTitleVisible
        {
            get { return IsTranscriptionServiceAvailable && IsTitleVisible; }
        }

        public bool IsTranscriptionServiceNotAvailableAndTitleVisible
        {
            get { return !IsTranscriptionServiceAvailable && IsTitleVisible; }
        }

        public virtual bool IsTranscriptionServiceEnabled
        {
            get { return _IsTranscriptionServiceEnabled; }
            set
            {
                if (_IsTranscriptionServiceEnabled != value)
                {
                    _IsTranscriptionServiceEnabled = value;
                    RaisePropertyChanged(_IsTranscriptionServiceEnabledChangedArgs);
                }
            }
        }

        /// <summary>
        /// Same as above: no change event is raised for this name when either flag changes.
        /// </summary>
        public bool IsTranscriptionServiceAvailableAndEnabled
        {
            get { return IsTranscriptionServiceAvailable && IsTranscriptionServiceEnabled; }
        }

        public bool IsMultiSpeakersTranscriptionAvailable
        {
            get { return _IsMultiSpeakersTranscriptionAvailable; }
            set
            {
                if (_IsMultiSpeakersTranscriptionAvailable != value)
                {
                    _IsMultiSpeakersTranscriptionAvailable = value;

                    // The enabled flag follows availability unless the app is a standard edition
                    // in the StandardOfflineTranscriber role. In that role the enabled flag keeps
                    // its previous value, so availability true leaves it at its default false.
                    if (!(Common.Environment.ApplicationInfo.I.IsStandard && Common.Environment.ApplicationInfo.I.Role == Common.Environment.Role.StandardOfflineTranscriber))
                    {
                        IsMultiSpeakersTranscriptionEnabled = value;
                    }
                }
            }
        }

        public bool IsMultiSpeakersTranscriptionEnabled
        {
            get { return _IsMultiSpeakersTranscriptionEnabled; }
            set
            {
                if (_IsMultiSpeakersTranscriptionEnabled != value)
                {
                    _IsMultiSpeakersTranscriptionEnabled = value;
                    RaisePropertyChanged(_IsMultiSpeakersTranscriptionEnabledChangedArgs);
                }
            }
        }

        public NumberOfSpeakersOption[] NumberOfSpeakersOptions { get; private set; }

        public virtual NumberOfSpeakersOption SelectedNumberOfSpeakersOption
        {
            get { return _SelectedNumberOfSpeakersOption; }
            set
            {
                if (_SelectedNumberOfSpeakersOption != value)
                {
                    _SelectedNumberOfSpeakersOption = value;
                    RaisePropertyChanged(_SelectedNumberOfSpeakersOptionChangedArgs);
                }
            }
        }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "InitializeCommands");

            OpenTranscriptionServiceUrlCommand = new RelayCommand(OpenTranscriptionServiceUrl);
        }

        private void OpenTranscriptionServiceUrl()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "OpenTranscriptionServiceUrl");

            ObjectFactory.GetInstance<ProcessHelper>(true).Start(UrlTranscriptionServiceInfo);
        }

        private void Load()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "Load");

            // A missing setting means the service is off.
            IsTranscriptionServiceEnabled = _Model.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false);
            // Stored as an int and cast without a range check. A missing setting gives the enum
            // value numbered 0, and an out-of-range number becomes an unnamed enum value.
            SelectedNumberOfSpeakersOption = (NumberOfSpeakersOption)_Model.APPSETTINGS.GetSettingValue("WebDrive_TSNumberOfSpeakers", 0);
        }

        /// <summary>
        /// Writes only the user's choices. The availability flags come from account settings and
        /// are not written back.
        /// </summary>
        public virtual void Save()
        {
            Trace.LogEnter("TranscriptionServicePageVM", "Save");

            _Model.APPSETTINGS.SetSettingValue("WebDrive_UseTranscriptionService", IsTranscriptionServiceEnabled);
            // Stored as the underlying int so that Load's cast restores the same option.
            _Model.APPSETTINGS.SetSettingValue("WebDrive_TSNumberOfSpeakers", (int)SelectedNumberOfSpeakersOption);
        }
        #endregion
    }
}
