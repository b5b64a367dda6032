/*
 * Drives the WebDrive settings dialog. It builds one view model for each page (account and
 * folders, connection, transcription service, voice recognition) over a shared settings model,
 * plus an advertisement panel, and tracks which page is selected. Several events and the Owner and
 * Dispatcher setters only forward to the account page, which exists because the constructor runs
 * Initialize. When the account page reports a user change, the transcription and voice recognition
 * pages are reloaded from the model's stored settings. Save validates the pages, may ask whether
 * WebDrive can be switched off, saves every page and the model, then closes the window with a
 * positive result.
 */
using System;
using System.ComponentModel;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.Windows;
using SpeechExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.WebDriveClient;
using SpExec.WebDrive.Client.Activation.Dialogs;
using SpExec.WebDrive.Client.Activation.Native.Spch;
using SpExec.WebDrive.Client.Activation.Utils;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Activation.Configuration.Windows;
using System.Windows.Threading;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Activation.Enums;
using Zentevik.GALNENIA.SpeechExec.WebDrive;
using SpExec.WebDrive.Client.Activation.Configuration.Helper;
using Zentevik.GALNENIA.SpeechExec.WebDrive.Logic;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels {
    public class WebDriveConfigurationVM : ObservableObject {

        private ConfigurationPages _selectedPage;
        private static readonly PropertyChangedEventArgs _SelectedPageChangedArgs = CreateArgs<WebDriveConfigurationVM>(o => o.SelectedPage);

        public WebDriveConfigurationVM(DSAPPSETTINGS model, bool isTranscribe) {
            Trace.LogEnter("WebDriveConfigurationVM", "WebDriveConfigurationVM", "isTranscribe={0}", isTranscribe);
            // The model is stored before Initialize runs because the UserChanged handler added
            // there reads _Model rather than its parameter.
            _Model = model;
            Initialize(model, isTranscribe);
        }

        protected virtual void Initialize(DSAPPSETTINGS model, bool isTranscribe) {
            SaveCommand = new RelayCommand<Window>(Save);

            // The account page comes from the object factory, while the other pages are
            // constructed directly. All four share the same model instance.
            AccountAndFoldersConfigurationVM = ObjectFactory.GetInstance<AccountAndFoldersConfigurationVM>(false, model, isTranscribe);
            ConnectionConfigurationVM = new ConnectionConfigurationVM(model);
            TranscriptionServicePageVM = new TranscriptionServicePageVM(model);
            VoiceRecognitionPageVM = new VoiceRecognitionPageVM(model);

            //Initialize Transcription service parameters when user changed
            AccountAndFoldersConfigurationVM.UserChanged += () => {
                // Each lookup passes a default (false, 0, an empty string or a fixed language
                // code) alongside the setting name, and the values are read from the model at the
                // moment the user changes.
                TranscriptionServicePageVM.IsTranscriptionServiceAvailable = _Model.APPSETTINGS.GetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", false);
                TranscriptionServicePageVM.IsTranscriptionServiceEnabled = _Model.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false);
                TranscriptionServicePageVM.IsMultiSpeakersTranscriptionAvailable = _Model.APPSETTINGS.GetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", false);
                // The stored integer is cast straight to NumberOfSpeakersOption, so the default 0
                // becomes whichever option has the value 0.
                TranscriptionServicePageVM.SelectedNumberOfSpeakersOption = (NumberOfSpeakersOption)_Model.APPSETTINGS.GetSettingValue("WebDrive_TSNumberOfSpeakers", 0);

                VoiceRecognitionPageVM.IsVoiceRecognitionEnabled = _Model.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false);
                VoiceRecognitionPageVM.SetLanguages(_Model.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", string.Empty),_Model.APPSETTINGS.GetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", string.Empty));
                VoiceRecognitionPageVM.SelectedLanguageCode = _Model.APPSETTINGS.GetSettingValue("WebDrive_SelectedVoiceRecognitionLanguage", "alw-ASK");
            };

            AdvertVM = new AdvertisementVM(Advert.SEADPlacementType.SpeechLiveSettings);
            AdvertVM.FallbackImageSource = @"pack://application:,,,/SpeechExec.WebDrive.Client.Activation;Component/Resources/Images/DefaultAds/SpeechDriveSettings_{0}.png";
            AdvertVM.Start();

            // Links the dialog's UseWebDrive to the account page's property of the same name. The
            // dialog only relays that value and has no setter of its own.
            this.AddPropertyDependecy(AccountAndFoldersConfigurationVM, accoundAndFoldersVM => accoundAndFoldersVM.UseWebDrive, masterVM => masterVM.UseWebDrive);
            // The account page is the first page selected, and Save also returns to it when its
            // data is invalid.
            SelectedPage = ConfigurationPages.AccountAndFolders;
        }        

        private DSAPPSETTINGS _Model;

        public ConfigurationPages SelectedPage {
            get {
                return _selectedPage;
            }
            set {
                if (_selectedPage != value) {
                    _selectedPage = value;
                    RaisePropertyChanged(_SelectedPageChangedArgs);
                }
            }
        }

        /// <summary>
        /// Save raises this only when WebDrive is being switched off. With no subscriber the
        /// switch-off goes ahead, and with several subscribers only the last one's return value
        /// counts.
        /// </summary>
        public event Func<bool> PreviewSwitchingOffWebDrive;

        /// <summary>
        /// Adding or removing a handler here registers it directly on the account page, so this
        /// class never stores it.
        /// </summary>
        public event Func<bool> PreviewChangingUser {
            add {
                AccountAndFoldersConfigurationVM.PreviewChangingUser += value;
            }
            remove {
                AccountAndFoldersConfigurationVM.PreviewChangingUser -= value;
            }
        }

        public event Func<bool> ChangeAccountDialogDisplayed
        {
            add
            {
                AccountAndFoldersConfigurationVM.ChangeAccountDialogDisplayed += value;
            }
            remove
            {
                AccountAndFoldersConfigurationVM.ChangeAccountDialogDisplayed -= value;
            }
        }

        public event Action ChangeAccountDialogClosed
        {
            add
            {
                AccountAndFoldersConfigurationVM.ChangeAccountDialogClosed += value;
            }
            remove
            {
                AccountAndFoldersConfigurationVM.ChangeAccountDialogClosed -= value;
            }
        }

        /// <summary>
        /// Write-only pass-throughs: the window and the dispatcher are handed only to the account
        /// page.
        /// </summary>
        public IWebDriveConfigurationWindow Owner {
            set {
                AccountAndFoldersConfigurationVM.Owner = value;
            }
        }

        public Dispatcher Dispatcher {
            set {
                AccountAndFoldersConfigurationVM.Dispatcher = value;
            }
        }

        public virtual AccountAndFoldersConfigurationVM AccountAndFoldersConfigurationVM {
            get;
            private set;
        }
        

        public ConnectionConfigurationVM ConnectionConfigurationVM {
            get;
            private set;
        }

        public TranscriptionServicePageVM TranscriptionServicePageVM {
            get;
            private set;
        }

        public VoiceRecognitionPageVM VoiceRecognitionPageVM {
            get;
            private set;
        }

        public AdvertisementVM AdvertVM {
            get;
            private set;
        }

        public virtual RelayCommand<Window> SaveCommand {
            get;
            private set;
        }



        /// <summary>
        /// Validation stops at the first invalid page, checking the account page before the
        /// connection page, and switches to that page. Nothing is saved in that case.
        /// </summary>
        private void Save(Window window) {
            Trace.LogEnter("WebDriveConfigurationVM", "Save");
            if (AccountAndFoldersConfigurationVM.IsInvalid) {
                SelectedPage = ConfigurationPages.AccountAndFolders;
                return;
            }
            if (ConnectionConfigurationVM.IsInvalid) {
                SelectedPage = ConfigurationPages.Connection;
                return;
            }

            // A false answer cancels the whole save and turns UseWebDrive back on, so the dialog
            // stays open.
            if (AccountAndFoldersConfigurationVM.IsSwitchingOffWebDrive) {
                if (PreviewSwitchingOffWebDrive != null) {
                    if (!PreviewSwitchingOffWebDrive()) {
                        AccountAndFoldersConfigurationVM.UseWebDrive = true;
                        return;
                    }
                }
            }

            // The pages save in a fixed order before the model's changes are accepted, so the
            // accepted state includes every page's writes. The advert is stopped only when the
            // save succeeds.
            AccountAndFoldersConfigurationVM.Save();
            ConnectionConfigurationVM.Save();
            TranscriptionServicePageVM.Save();
            VoiceRecognitionPageVM.Save();

            AdvertVM.Stop();
            _Model.AcceptChanges();
            // Setting DialogResult closes a window shown with ShowDialog and returns true to the
            // caller.
            window.DialogResult = true;
        } 

        public virtual bool UseWebDrive {
            get {
                return AccountAndFoldersConfigurationVM.UseWebDrive;
            }
        }       
    }
}
