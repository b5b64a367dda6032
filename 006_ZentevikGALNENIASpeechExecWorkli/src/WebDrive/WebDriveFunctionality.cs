/*
 * Connects the worklist to the cloud drive client through one shared instance. At start-up it
 * registers the client controllers and the local cache, then reads the cloud drive settings, which
 * are stored in the user settings as a Base64 string of XML. Account data passed in replaces the
 * stored account, and an AzureController is registered from the stored proxy and account values.
 * It subscribes to the client state controller and to the settings controller, so that later
 * events show or hide toolbar tools, switch functionality on or off, and save changed settings.
 * InitializeWebDriveClientStateController has to run before the update methods and handlers,
 * because they use the toolbar view model it keeps. LoadWebDriveSettings and SaveSELiveSettings
 * are the read and write sides of the same stored string.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms.ProgressForms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using SpExec.Common.Tools;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Activation.ClientState;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.WebDrive.Client.Activation.Windows;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive
{
    internal class WebDriveFunctionality
    {
        /// <summary>
        /// static singleton replacement
        /// </summary>
        static WebDriveFunctionality _instance = new WebDriveFunctionality();

        /// <summary>
        /// SpeechExec toolbar view model
        /// </summary>
        MainToolbarVM _mainToolbarVM = null;

        /// <summary>
        /// singleton access
        /// </summary>
        internal static WebDriveFunctionality I
        {
            // Returns the instance created by the static field initializer, so every caller shares
            // the same toolbar reference and the same event subscriptions.
            get { return _instance; }
        }

        /// <summary>
        /// initializes the singleton
        /// </summary>
        private WebDriveFunctionality()
        {
            Trace.LogEnter("WebDriveFunctionality", "WebDriveFunctionality");
        }

        /// <summary>
        /// gets or sets whether the first activation of webdrive should be done
        /// </summary>
        public bool ActivatedDuringStartup { get; set; }

        /// <summary>
        /// The three optional arguments count only together: subscriptionId above 0 and both
        /// strings non-empty. For example, (5, "a", "") is treated as if no account had been
        /// passed. Each branch below registers an AzureController, so the later
        /// GetInstance&lt;AzureController&gt;(false) calls in this class have one to find.
        /// </summary>
        internal void InitializeWebDriveClientStateController(MainToolbarVM mainToolbarVM, int subscriptionId = 0, string userName = null, string encryptedPassword = null)
        {
            Trace.LogEnter("WebDriveFunctionality", "InitializeWebDriveClientStateController");

            // Kept for the update methods and the two event handlers, which all index into this
            // view model.
            this._mainToolbarVM = mainToolbarVM;
            // Must come first, because the GetInstance calls below fetch the instances that this
            // call creates.
            this.RegisterWebDriveControllers();
            //settings controller: creates the settings
            WebDriveSettingsController webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>();
            // The settings controller is initialized before it is handed to the client state
            // controller on the next lines.
            webDriveSettingsController.Initialize(ObjectFactory.GetInstance<MainController>());
            //state controller: triggers state evaluation if handled objects change state
            ClientStateController clientStateController = ObjectFactory.GetInstance<ClientStateController>();
            // The handler is attached before Initialize, so any aggregated state change raised
            // while the controller initializes already reaches the toolbar.
            clientStateController.AggregatedClientStateChanged += this.ClientStateController_AggregatedClientStateChanged;
            clientStateController.Initialize(ObjectFactory.GetInstance<ConnectionManager>(), webDriveSettingsController);

            //load settings
            DSAPPSETTINGS appSettings = null;
            // A missing or empty stored value makes LoadWebDriveSettings return null, which is the
            // "no settings" case below.
            string serializedSettings = UserSettController.I.getStringItem(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.WebDrive_Settings).Value;
            // A string that cannot be decoded or read is logged and not thrown, so start-up
            // carries on.
            appSettings = LoadWebDriveSettings(serializedSettings);

            // With nothing stored but a complete account passed in, an empty dataset is created so
            // that the account values can be written into it.
            if ((appSettings == null) && (subscriptionId > 0) && (!string.IsNullOrEmpty(userName)) && (!string.IsNullOrEmpty(encryptedPassword)))
            {
                //create default settings, these will be applied with logon settings
                appSettings = new DSAPPSETTINGS();
            }

            //if settings were loaded to used third parties initialization can be continued here
            if (appSettings != null)
            {
                //assigned parameters override stored settings
                if ((subscriptionId > 0) && (!string.IsNullOrEmpty(userName)) && (!string.IsNullOrEmpty(encryptedPassword)))
                {
                    // The passed account replaces the stored one. Subscription name and blob
                    // password are reset to empty, cloud drive use is forced on, and id, account
                    // name and still-encrypted password are taken from the arguments.
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionName", string.Empty);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", true);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_SubscriptionId", subscriptionId);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_AccountName", userName);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_AccountPassword", encryptedPassword);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_BlobPassword", string.Empty);

                    //to make sure these values are saved, save the settings immediately
                    SaveSELiveSettings(appSettings);
                }

                // Not called when appSettings is null, so the settings controller then keeps
                // whatever it had after Initialize.
                webDriveSettingsController.LoadSettings(appSettings);
            }

            // The full setup runs only when settings exist and cloud drive use is on. Otherwise
            // the else branch registers a controller with no proxy, no account and subscription 0.
            if ((appSettings != null) && appSettings.APPSETTINGS.GetSettingValue("WebDrive_UseWebDrive", false))
            {
                //utilize encryption
                // Without a stored proxy type the system's default proxy is used.
                int proxyType = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyType", (int)WebDriveConnectionProxyType.UseDefaultProxy);
                // Missing proxy values default to null, and authentication defaults to off.
                string proxyServerAddress = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerAddress", (string)null);
                string proxyServerPort = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerPort", (string)null);
                bool proxyServerUseAuthentication = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerUseAuthentication", false);
                string proxyServerUserName = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerUserName", (string)null);
                string proxyServerPassword = appSettings.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerPassword", (string)null);
                // The stored proxy password is encrypted. It is decrypted only when present, and
                // an empty string is passed otherwise.
                string decryptedProxyServerPassword = string.Empty;
                if (!string.IsNullOrEmpty(proxyServerPassword))
                {
                    decryptedProxyServerPassword = Encryption.I.DecryptString(proxyServerPassword);
                }

                // The stored int is cast to the enum as it is, so a value that matches no member
                // is passed through unchanged.
                WebDriveProxySettings webDriveProxySettings = new WebDriveProxySettings((WebDriveConnectionProxyType)proxyType, proxyServerAddress, proxyServerPort, proxyServerUseAuthentication, proxyServerUserName, decryptedProxyServerPassword);

                // The account values are read back from the settings. When arguments were passed,
                // they come back as written above. When none were passed, the stored ones are
                // used: a stored id of 42 makes subscriptionId 42 here.
                subscriptionId = appSettings.APPSETTINGS.GetSettingValue("WebDrive_SubscriptionId", 0);
                userName = appSettings.APPSETTINGS.GetSettingValue("WebDrive_AccountName", (string)null);
                encryptedPassword = appSettings.APPSETTINGS.GetSettingValue("WebDrive_AccountPassword", (string)null);
                // The account password goes to the message inspector still encrypted. The user
                // role follows whether the application runs as author or transcriptionist.
                ClientEndpointBehavior clientEndpointBehavior = new ClientEndpointBehavior(new ClientMessageInspector(new UserAccount(subscriptionId, userName, encryptedPassword, AppType.I.IsAuthor ? SpExec.WebDrive.Client.WebDriveServer.UserRole.Author : SpExec.WebDrive.Client.WebDriveServer.UserRole.Transcriptionist)));

                // This flag tells a failure while registering apart from a failure in the account
                // checks that follow, so the catch only registers a fallback controller when none
                // got registered.
                bool azureControllerRegistered = false;
                try
                {
                    ObjectFactory.RegisterInstance<AzureController>(new AzureController(webDriveProxySettings, clientEndpointBehavior, subscriptionId));
                    azureControllerRegistered = true;
                    // Both checks fetch the controller registered on the line above from
                    // ObjectFactory, and they may add values to appSettings and save it.
                    this.CheckTranscriptionServiceAvailabilityInAccountIfNeeded(appSettings);
                    this.CheckNDEVSRAvailabilityInAccountIfNeeded(appSettings);
                }
                catch (Exception ex)
                {
                    // A failure in registering leaves a controller with the proxy settings but
                    // without credentials or subscription (0). A failure in the account checks
                    // keeps the registered controller. The rest of start-up then continues.
                    Trace.LogError("Exception occured while initializing the WebDrive controller", ex);
                    if (!azureControllerRegistered)
                    {
                        ObjectFactory.RegisterInstance<AzureController>(new AzureController(webDriveProxySettings, null, 0));
                    }
                }

                try
                {
                    // The tool tip is wanted when the transcription service is off. Any exception
                    // here, such as a missing tool or a tool of another type, is swallowed so that
                    // initialization continues.
                    var useTSService = appSettings.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false);
                    (_mainToolbarVM[MainFunctionality.SEND_TO_TS_TOOL] as WebDriveSendToTSTool).IsAdditionalToolTipRequired = !useTSService;
                    ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_TS_TOOL]).IsVisible = useTSService;
                    ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_TS_TIP]).IsVisible = useTSService;
                }
                catch 
                {

                }

                try
                {
                    // The speech recognition tool is also cast to WebDriveSendToTSTool. As above,
                    // any failure is ignored.
                    var useNDEVSR = appSettings.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false);
                    (_mainToolbarVM[MainFunctionality.SEND_TO_ASR_TOOL] as WebDriveSendToTSTool).IsAdditionalToolTipRequired = !useNDEVSR;
                    ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_ASR_TOOL]).IsVisible = useNDEVSR;
                }
                catch
                {
                    
                }
            }
            else
            {
                // Reached when no settings were loaded or cloud drive use is off. A controller
                // without proxy, account or subscription is still registered.
                ObjectFactory.RegisterInstance<AzureController>(new AzureController(null, null, 0));
            }

            // Attached only after LoadSettings at the top, so a settings change event raised by
            // that call cannot reach the save handler. It is attached in every branch.
            webDriveSettingsController.SELiveClientSettingsChanged += this.WebDriveSettingsController_SELiveClientSettingsChanged;
        }

        /// <summary>
        /// The account wizard for the cloud drive activation the activation starter handed over
        /// (subscription and activation id; an id that is no GUID is left for the user to type),
        /// opened before the cloud drive is initialized, which then loads the settings a finished
        /// wizard saved. Returns the wizard's view model.
        /// </summary>
        internal ConfigurationWizardVM ShowActivationWizard(int subscriptionId, string activationId)
        {
            Trace.LogEnter("WebDriveFunctionality", "ShowActivationWizard", "{0}, {1}", subscriptionId, activationId);

            // The broker is asked without an account yet.
            if (!ObjectFactory.ContainsInstance<AzureController>())
            {
                // A controller that is already registered, possibly with an account, is kept
                // unchanged.
                ObjectFactory.RegisterInstance<AzureController>(new AzureController(null, null, 0));
            }
            Guid id;
            // A null or non-GUID activationId leaves id as Guid.Empty.
            Guid.TryParse(activationId, out id);
            var wizard = new ConfigurationWizardVM(AppType.I.IsAuthor ? SpExec.WebDrive.Client.WebDriveServer.UserRole.Author : SpExec.WebDrive.Client.WebDriveServer.UserRole.Transcriptionist, subscriptionId, id, null);
            try
            {
                // Called through a separate method so that loading the window's assembly and types
                // happens inside this try block.
                ShowConfigurationWizard(wizard);
            }
            catch (Exception windowsMissing) when (windowsMissing is FileNotFoundException || windowsMissing is TypeLoadException)
            {
                // The wizard is a WPF window; where WPF is missing (Mono) it is not shown: the
                // first try finds no assembly, later ones no type.
                Trace.LogError(windowsMissing);
            }

            // Runs even when the window could not be shown. Only settings the wizard produced are
            // stored, so with none the stored settings stay as they were. The view model is
            // disposed before it is returned.
            DSAPPSETTINGS settings = wizard.WebDriveSettings;
            if (settings != null)
            {
                SaveSELiveSettings(settings);
            }
            wizard.Dispose();
            return wizard;
        }

        /// <summary>
        /// NoInlining keeps this call a separate method, so the JIT resolves WndConfigurationWizard
        /// only when this method is compiled. The missing-assembly or missing-type exception is
        /// then thrown inside the caller's try instead of when the caller itself is compiled.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void ShowConfigurationWizard(ConfigurationWizardVM wizard)
        {
            // The window is shown with IntPtr.Zero as its owner handle.
            ObjectFactory.GetInstance<IWebDriveConfigurationWizard, WndConfigurationWizard>(false, wizard).ShowConfigurationWizard(IntPtr.Zero);
        }

        /// <summary>
        /// Creates and registers the cloud drive's controllers the worklist shares with the client
        /// library (main controller, connection, settings, client state), unless already registered,
        /// and creates, registers and initializes the local cache repository, whose upload queue
        /// the queue uploader follows.
        /// </summary>
        private void RegisterWebDriveControllers()
        {
            Trace.LogEnter("WebDriveFunctionality", "RegisterWebDriveControllers");

            // These four calls pass true, which, per the summary above, registers each controller
            // unless it is already registered. InitializeWebDriveClientStateController then
            // fetches them.
            ObjectFactory.GetInstance<MainController>(true);
            ObjectFactory.GetInstance<ConnectionManager>(true);
            ObjectFactory.GetInstance<WebDriveSettingsController>(true);
            ObjectFactory.GetInstance<ClientStateController>(true);

            ILocalCacheRepository localCacheRepository = ObjectFactory.GetInstance<ILocalCacheRepository, LocalCacheRepository>(true);
            try
            {
                // The repository is initialized before the uploader receives it. If Initialize
                // throws, the uploader is not initialized either.
                localCacheRepository.Initialize();
                WebDriveQueueUploader.I.Initialize(localCacheRepository);
            }
            catch (Exception ex)
            {
                // Without its local cache the cloud drive works offline only; the start goes on.
                Trace.LogError("Couldn't initialize the local cache!", ex);
            }
        }

        /// <summary>
        /// Reverses SaveSELiveSettings: Base64 is decoded into bytes, and the bytes are read as XML
        /// into a new dataset. Null or empty input returns null, and invalid Base64 is logged and
        /// also returns null.
        /// </summary>
        internal DSAPPSETTINGS LoadWebDriveSettings(string serializedSettings)
        {
            Trace.LogEnter("WebDriveFunctionality", "LoadWebDriveSettings");

            DSAPPSETTINGS settings = null;
            if (!string.IsNullOrEmpty(serializedSettings))
            {
                try
                {
                    byte[] byteArray = Convert.FromBase64String(serializedSettings);
                    settings = new DSAPPSETTINGS();
                    using (MemoryStream memoryStream = new MemoryStream(byteArray))
                    {
                        settings.ReadXml(memoryStream);
                        // Marks the loaded rows as unchanged, so later change tracking starts from
                        // the stored state.
                        settings.AcceptChanges();
                    }
                }
                catch (Exception ex)
                {
                    Trace.LogError("Couldn't deserialize SELive settings!", ex);
                }
            }

            return settings;
        }

        /// <summary>
        /// Undoes the two subscriptions made during initialization. Each removal has its own try,
        /// so a failure in the first does not stop the second.
        /// </summary>
        internal void DeinitializeWebDriveClientStateController()
        {
            Trace.LogEnter("WebDriveFunctionality", "DeiniitializeWebDriveClientStateController");

            //de-init client state controller
            ClientStateController clientStateController = ObjectFactory.GetInstance<ClientStateController>(false);
            try { clientStateController.AggregatedClientStateChanged -= this.ClientStateController_AggregatedClientStateChanged; }
            catch { }

            //de-init settings controller
            WebDriveSettingsController webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>(false);
            try { webDriveSettingsController.SELiveClientSettingsChanged -= this.WebDriveSettingsController_SELiveClientSettingsChanged; }
            catch { }
        }

        /// <summary>
        /// Works only when the registered controller's service client is initialized. It then asks
        /// the server whether transcription and multi-speaker transcription are enabled for the
        /// account, writes both flags into appSettings and saves. Exceptions from the server call
        /// reach the caller. During initialization they land in its catch, which keeps the
        /// controller.
        /// </summary>
        internal void CheckTranscriptionServiceAvailabilityInAccountIfNeeded(DSAPPSETTINGS appSettings)
        {
            Trace.LogEnter("WebDriveFunctionality", "CheckTranscriptionServiceAvailabilityInAccountIfNeeded");

            AzureController azureController = ObjectFactory.GetInstance<AzureController>(false);
            if (azureController.IsSELiveServiceClientInitialized)
            {
                SpExec.WebDrive.Client.WebDriveServer.TranscriptionServiceAccountSettingsContext tsSettings = azureController.SELiveServiceClient.GetTranscriptionServiceAccountSettings();
                appSettings.APPSETTINGS.SetSettingValue("WebDrive_TranscriptionServiceEnabledInAccount", tsSettings.IsTranscriptionServiceEnabled);
                appSettings.APPSETTINGS.SetSettingValue("WebDrive_MultiSpeakerTranscriptionEnabledInAccount", tsSettings.IsMultiSpeakerTranscriptionEnabled);

                SaveSELiveSettings(appSettings);
            }
        }

        /// <summary>
        /// Works only when the service client is initialized. It asks the server for the account's
        /// speech recognition settings.
        /// </summary>
        internal void CheckNDEVSRAvailabilityInAccountIfNeeded(DSAPPSETTINGS appSettings)
        {
            Trace.LogEnter("WebDriveFunctionality", "CheckNDEVSRAvailabilityInAccountIfNeeded");

            AzureController azureController = ObjectFactory.GetInstance<AzureController>(false);
            if (azureController.IsSELiveServiceClientInitialized)
            {
                SpExec.WebDrive.Client.WebDriveServer.NdevSrSettingsContext tsSettings = azureController.SELiveServiceClient.GetNdevSrSettings();
                // The server flag is written only when no row with this ID exists, so a stored
                // user choice wins. For example, with false stored and recognition enabled on the
                // server, the setting stays false, but the language lists below are still
                // refreshed.
                if (!appSettings.APPSETTINGS.Any(x => (x.ID == "WebDrive_UseVoiceRecognition")))
                {
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_UseVoiceRecognition", tsSettings.IsNdevSrEnabled);
                }
                // The preferred and supported language codes are stored and saved only when the
                // server reports recognition as enabled.
                if (tsSettings.IsNdevSrEnabled)
                {
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionPreferredLanguages", tsSettings.PreferredNdevLanguageCodes);
                    appSettings.APPSETTINGS.SetSettingValue("WebDrive_VoiceRecognitionSupportedLanguages", tsSettings.SupportedNdevLanguageCodes);

                    SaveSELiveSettings(appSettings);
                }
            }
        }

        /// <summary>
        /// Reads the current flag from the settings controller. The extra tool tip is wanted while
        /// the service is off. The tool is only ever made visible here, never hidden, and user
        /// settings are saved only when that visibility actually changes.
        /// </summary>
        internal void UpdateSendToTSToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToTSToolbarTool");

            WebDriveSettingsController webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>(false);
            try
            {
                var useTSService = webDriveSettingsController.Settings.APPSETTINGS.GetSettingValue("WebDrive_UseTranscriptionService", false);

                var tool = _mainToolbarVM[MainFunctionality.SEND_TO_TS_TOOL];

                var ts_tool = tool as WebDriveSendToTSTool;
                if (ts_tool != null)
                {
                    ts_tool.IsAdditionalToolTipRequired = !useTSService;
                }

                if (useTSService && !((ButtonTool)tool).IsVisible)
                {
                    ((ButtonTool)tool).IsVisible = true;
                    UserSettController.I.save(false);
                }
            }
            catch
            {

            }
            // Outside the try, so the row-related functionality is refreshed even when the toolbar
            // update failed.
            FileListController.Instance.updateRowRelatedFunctionality();
        }

        /// <summary>
        /// The same steps as UpdateSendToTSToolbarTool, applied to the speech recognition tool and
        /// the voice recognition flag.
        /// </summary>
        internal void UpdateSendToSpeechLiveSRToolbarTool()
        {
            Trace.LogEnter("WebDriveFunctionality", "UpdateSendToSpeechLiveSRToolbarTool");

            WebDriveSettingsController webDriveSettingsController = ObjectFactory.GetInstance<WebDriveSettingsController>(false);
            try
            {
                var useNDEVSR = webDriveSettingsController.Settings.APPSETTINGS.GetSettingValue("WebDrive_UseVoiceRecognition", false);

                var tool = _mainToolbarVM[MainFunctionality.SEND_TO_ASR_TOOL];

                var sr_tool = tool as WebDriveSendToTSTool;
                if (sr_tool != null)
                {
                    sr_tool.IsAdditionalToolTipRequired = !useNDEVSR;
                }

                if (useNDEVSR && !((ButtonTool)tool).IsVisible)
                {
                    ((ButtonTool)tool).IsVisible = true;
                    UserSettController.I.save(false);
                }
            }
            catch
            {

            }
            // Runs whether or not the toolbar update above succeeded.
            FileListController.Instance.updateRowRelatedFunctionality();
        }

        /// <summary>
        /// Runs when the settings controller reports changed settings. It does nothing when the
        /// event carries no dataset. Otherwise it saves the dataset, refreshes the folder icon of
        /// the selected folder node, and sets the three tools' visibility from the event flags.
        /// Unlike the update methods, nothing here catches exceptions.
        /// </summary>
        void WebDriveSettingsController_SELiveClientSettingsChanged(SELiveClientSettingsChangedEventArgs args)
        {
            Trace.LogEnter("WebDriveFunctionality", "webDriveSettingsController_SELiveClientSettingsChanged");

            if (args.AppSettingsDS != null)
            {
                SaveSELiveSettings(args.AppSettingsDS);

                //refresh the selive folder icon (show the icon changes if required)
                FormManager.I.WLMain.refreshSELiveFolderGridLabelImage(FolderTreeController.SelectedTree.SelectedFolderNode);

                ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_TS_TOOL]).IsVisible = args.IsTSEnabled;
                ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_TS_TIP]).IsVisible = args.IsTSEnabled;
                ((ButtonTool)_mainToolbarVM[MainFunctionality.SEND_TO_ASR_TOOL]).IsVisible = args.IsSREnabled;
            }
        }

        /// <summary>
        /// Writes the dataset as XML without schema into memory and stores it as Base64 under the
        /// same setting ID that InitializeWebDriveClientStateController reads. The user settings
        /// are then saved at once. Reading it back relies on the schema of the typed DSAPPSETTINGS,
        /// since none is written.
        /// </summary>
        public static void SaveSELiveSettings(DSAPPSETTINGS appSettingsDS)
        {
            Trace.LogEnter("WebDriveFunctionality", "SaveSELiveSettings");

            string serializedSettings = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                appSettingsDS.WriteXml(memoryStream, XmlWriteMode.IgnoreSchema);
                serializedSettings = Convert.ToBase64String(memoryStream.ToArray());
            }
            UserSettController.I.setStringItemValue(Zentevik.GALNENIA.SpeechExec.Common.Constants.SettingIDs.WebDrive_Settings, serializedSettings, false);
            UserSettController.I.save();
        }

        /// <summary>
        /// Called when client state changed. 
        /// Toogles the visibility of SELive functionaliuty
        /// </summary>
        void ClientStateController_AggregatedClientStateChanged(ClientStateChangedEventArgs args)
        {
            Trace.LogEnter("WebDriveFunctionality", "ClientStateController_AggregatedClientStateChanged");

            try
            {
                // NEW_DICT is shown only with no connection. FullFunctionality shows every cloud
                // drive tool. ConnectionProblem shows the same tools except clear upload queue.
                // ConnectionAvailable shows only get transcription. NoConnectionAvailable hides
                // them all. Uploads and the upload-queue menu are enabled only in the first two
                // states, and Unknown leaves everything as it is.
                switch (args.ClientState)
                {
                    case AggregatedClientState.FullFunctionality:
                        {
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, false);

                            //WebDrive toolbar tools
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.CLEAR_UPLOAD_QUEUE, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.GET_TRANSCRIPTION, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_SPEECHLIVESR, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TOOL, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TIP, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_ASR_TOOL, true);

                            FunctionalityController.enableFunctionality(FunctionalityID.FUNC_WEBDRIVE_UPLOADS);
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
                        }
                        break;

                    case AggregatedClientState.ConnectionProblem:
                        {
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, false);

                            //WebDrive toolbar tools
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.CLEAR_UPLOAD_QUEUE, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.GET_TRANSCRIPTION, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_SPEECHLIVESR, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TOOL, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TIP, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_ASR_TOOL, true);

                            FunctionalityController.enableFunctionality(FunctionalityID.FUNC_WEBDRIVE_UPLOADS);
                            FunctionalityController.enableFunctionality(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
                        }
                        break;

                    case AggregatedClientState.ConnectionAvailable:
                        {
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, false);

                            //WebDrive toolbar tools
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.CLEAR_UPLOAD_QUEUE, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.GET_TRANSCRIPTION, true);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_SPEECHLIVESR, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TOOL, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TIP, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_ASR_TOOL, false);

                            FunctionalityController.disableFunctionality(FunctionalityID.FUNC_WEBDRIVE_UPLOADS);
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
                        }
                        break;

                    case AggregatedClientState.NoConnectionAvailable:
                        {
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.NEW_DICT, true);

                            //WebDrive toolbar tools
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.CLEAR_UPLOAD_QUEUE, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.GET_TRANSCRIPTION, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_SPEECHLIVESR, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TOOL, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_TS_TIP, false);
                            _mainToolbarVM.SetFunctionalityVisibilityTemporary(MainFunctionality.SEND_TO_ASR_TOOL, false);

                            FunctionalityController.disableFunctionality(FunctionalityID.FUNC_WEBDRIVE_UPLOADS);
                            FunctionalityController.disableFunctionality(FunctionalityID.MNU_VIEW_UPLOAD_QUEUE);
                        }
                        break;

                    case AggregatedClientState.Unknown:
                        {
                            //nothing to do
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, so they do not reach the controller that
                // raised the event.
                Trace.LogError("Exception occured while handling AggregatedClientStateChange for main toolbar", ex);
            }
        }
    }
}
