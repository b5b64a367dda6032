/*
 * Backs the voice recognition settings page. It builds the selectable languages in order: "Always
 * ask" first, then the preferred codes, a separator entry, then the other supported codes. The
 * chosen entry is tracked both as a code and as a key/value pair. The setup constructor takes
 * availability and two semicolon-separated code lists. The configurator constructor loads
 * everything from DSAPPSETTINGS, and Save writes it back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Interfaces.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using SpExec.Common.WebDrive.Enums;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.WebDrive.Client.Activation.ClientSettings;

namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    public class VoiceRecognitionPageVM : ObservableObject
    {
        /// <summary>
        /// Opened by OpenVoiceRecognitionUrlCommand.
        /// </summary>
        public const string UrlTranscriptionServiceInfo = "http://www.dictation-service.example";

        private bool _IsVoiceRecognitionEnabled;
        private static readonly PropertyChangedEventArgs _IsVoiceRecognitionEnabledChangedArgs = CreateArgs<VoiceRecognitionPageVM>(o => o.IsVoiceRecognitionEnabled);

        /// <summary>
        /// Pair of language code and display text. The setter compares only the Key.
        /// </summary>
        private KeyValuePair<string, string> _SelectedLanguage;
        private static readonly PropertyChangedEventArgs _SelectedLanguageChangedArgs = CreateArgs<VoiceRecognitionPageVM>(o => o.SelectedLanguage);

        /// <summary>
        /// Kept in step by both selection setters. It raises no change event of its own.
        /// </summary>
        private string _SelectedLanguageCode;

        /// <summary>
        /// Set only by the configurator constructor. Load and Save read it.
        /// </summary>
        private DSAPPSETTINGS _Model;

        #region Constructors

        /// <summary>
        /// Leaves Languages null. SetLanguages must run before SelectedLanguageCode is assigned,
        /// because that setter reads Languages.
        /// </summary>
        public VoiceRecognitionPageVM()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "VoiceRecognitionPageVM");

            InitializeCommands();
        }

        /// <summary>
        /// Used in Setup mode
        /// </summary>
        /// <param name="isNdevSRAvailable"></param>
        /// <param name="supportedLanguageCodes"></param>
        /// <param name="preferredLanguageCodes"></param>
        public VoiceRecognitionPageVM(bool isNdevSRAvailable, string supportedLanguageCodes, string preferredLanguageCodes)
            : this()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "VoiceRecognitionPageVM");

            // Availability of the recognizer becomes the initial enabled state.
            IsVoiceRecognitionEnabled = isNdevSRAvailable;
            SetLanguages(supportedLanguageCodes, preferredLanguageCodes);

            // Must follow SetLanguages, which has just created the "alw-ASK" entry.
            SelectedLanguageCode = "alw-ASK";
            IsTitleVisible = true;
        }

        /// <summary>
        /// Used in Configurator
        /// </summary>
        /// <param name="model"></param>
        public VoiceRecognitionPageVM(DSAPPSETTINGS model)
            : this()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "VoiceRecognitionPageVM");

            _Model = model;
            Load();
            IsTitleVisible = false;
        }

        #endregion

        #region Properties

        public RelayCommand OpenVoiceRecognitionUrlCommand { get; private set; }
        public bool IsTitleVisible { get; private set; }

        public virtual bool IsVoiceRecognitionEnabled
        {
            get { return _IsVoiceRecognitionEnabled; }
            set
            {
                if (_IsVoiceRecognitionEnabled != value)
                {
                    _IsVoiceRecognitionEnabled = value;
                    RaisePropertyChanged(_IsVoiceRecognitionEnabledChangedArgs);
                }
            }
        }

        public Dictionary<string, string> Languages { get; private set; }

        public virtual string SelectedLanguageCode
        {
            get { return _SelectedLanguageCode; }
            set
            {
                // A code not in Languages falls back to "alw-ASK", and lookup uses the
                // dictionary's default case-sensitive comparer. So "DE-de" against a stored
                // "de-DE" also falls back. A null code throws from ContainsKey.
                _SelectedLanguageCode = value;
                if (!Languages.ContainsKey(_SelectedLanguageCode))
                {
                    _SelectedLanguageCode = "alw-ASK";
                }
                // Goes through SelectedLanguage so the change event fires, but only when the key
                // actually differs.
                SelectedLanguage = new KeyValuePair<string, string>(_SelectedLanguageCode, Languages[_SelectedLanguageCode]);
            }
        }

        public virtual KeyValuePair<string, string> SelectedLanguage
        {
            get { return _SelectedLanguage; }
            set
            {
                // Selecting a pair with the same code does nothing, even if its display text
                // differs.
                if (_SelectedLanguage.Key != value.Key)
                {
                    _SelectedLanguage = value;
                    // Keeps the code in step when the UI selects a pair directly.
                    _SelectedLanguageCode = value.Key;
                    RaisePropertyChanged(_SelectedLanguageChangedArgs);
                }
            }
        }

        public string SupportedLanguageCodes { get; private set; }
        public string PreferredLanguageCodes { get; private set; }

        #endregion

        #region Methods

        private void InitializeCommands()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "InitializeCommands");

            OpenVoiceRecognitionUrlCommand = new RelayCommand(OpenVoiceRecognitionUrl);
        }

        private void OpenVoiceRecognitionUrl()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "OpenVoiceRecognitionUrl");

            ObjectFactory.GetInstance<ProcessHelper>(true).Start(UrlTranscriptionServiceInfo);
        }

        private void AddLanguages(string[] supportedLanguageCodes, string[] preferredLanguageCodes)
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "AddLanguages");

            // Rebuilt from scratch on every call, so Languages always reflects the latest code
            // lists.
            Languages = new Dictionary<string, string>();
            // First entry, and also the fallback that SelectedLanguageCode uses for unknown codes.
            Languages.Add("alw-ASK", SpExec.WebDrive.Client.Properties.Resources.WebDriveConfigWizardVoiceRecognitionAlwaysAskOption);

            SELiveVoiceRecognitionLanguageHelper helper = new SELiveVoiceRecognitionLanguageHelper();
            Dictionary<string, string> knownLanguages = helper.KnownLanguages;

            // Dictionary.Add throws on a repeated key. This loop therefore needs the helper's
            // range to hold distinct codes other than "alw-ASK".
            List<KeyValuePair<string, string>> sortedLanguageRange = helper.CreateSortedLanguageRange(preferredLanguageCodes, knownLanguages);
            foreach (KeyValuePair<string, string> lang in sortedLanguageRange)
            {
                Languages.Add(lang.Key, lang.Value);
            }

            // Ordinary entry with empty text that divides the two groups. Because it is a real
            // key, "separator" also passes the check in SelectedLanguageCode.
            Languages.Add("separator", "");

            sortedLanguageRange = helper.CreateSortedLanguageRange(supportedLanguageCodes, knownLanguages);
            foreach (KeyValuePair<string, string> lang in sortedLanguageRange)
            {
                // Skips supported codes already present, judged by the compare extension, so
                // preferred languages are not listed twice.
                if (!Languages.Any(x => x.Key.compare(lang.Key, true)))
                {
                    Languages.Add(lang.Key, lang.Value);
                }
            }
        }

        public void SetLanguages(string supportedLanguageCodes, string preferredLanguageCodes)
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "SetLanguages");

            // Keeps the raw strings so that Save writes back exactly what was given.
            SupportedLanguageCodes = supportedLanguageCodes;
            PreferredLanguageCodes = preferredLanguageCodes;
            // For example, "de-DE;en-US" splits into two codes. An empty string gives one empty
            // element, which is still passed on. A null string throws here.
            string[] supportedLanguageCodesSplitted = supportedLanguageCodes.Split(new char[] { ';' });
            AddLanguages(supportedLanguageCodesSplitted, preferredLanguageCodes.Split(new char[] { ';' }));
        }

        private void Load()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "Load");

            // A missing setting means recognition is off.
            IsVoiceRecognitionEnabled = _Model.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false);
            // Missing lists read as empty strings, which SetLanguages accepts.
            SetLanguages(_Model.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", ""), _Model.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", ""));
            // Runs after SetLanguages so the stored code can be checked against the rebuilt list.
            // A stale code falls back to "alw-ASK".
            SelectedLanguageCode = _Model.APPSETTINGS.GetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK");
        }

        /// <summary>
        /// Writes the raw code lists as well as the choices, so a later Load rebuilds the same
        /// language list.
        /// </summary>
        public virtual void Save()
        {
            Trace.LogEnter("VoiceRecognitionPageVM", "Save");

            _Model.APPSETTINGS.SetSettingValue("WebDrive_UseVoiceRecognition", IsVoiceRecognitionEnabled);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", SupportedLanguageCodes);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", PreferredLanguageCodes);
            _Model.APPSETTINGS.SetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", SelectedLanguageCode);
        }

        #endregion
    }
}
