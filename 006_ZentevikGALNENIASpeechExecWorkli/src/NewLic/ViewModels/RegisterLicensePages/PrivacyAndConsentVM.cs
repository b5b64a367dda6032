/*
 * Backs a registration page where the user grants three consents, shown next to privacy text read
 * from localized resources. Each flag setter notifies its own binding and also the derived
 * NotAllConditionsAccepted, so a view can enable or disable a continue action from that one value.
 * AcceptAllCommand sets every flag to true through the same setters, so the usual notifications
 * fire for each flag that changes.
 */
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reflection;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels.RegisterLicensePages
{
    public class PrivacyAndConsentVM : ObservableObject
    {
        #region DATA_MODIFIERS

        private bool _acceptActivationStorage;
        private bool _acceptSupportPurposes;
        private bool _acceptAdvertisements;
        /// <summary>
        /// Raised after AcceptActivationStorage or AcceptSupportPurposes changes, once both of that
        /// setter's property notifications have gone out.
        /// </summary>
        public event Action AcceptConditionsChanged;

        #endregion //DATA_MODIFIERS

        #region CONSTRUCTOR_DESTRUCTOR

        /// <summary>
        /// Values go through the setters, so any true argument raises notifications; no handler can
        /// be attached before the constructor returns, so AcceptConditionsChanged has no listeners
        /// yet.
        /// </summary>
        public PrivacyAndConsentVM(bool acceptActivationStorage, bool acceptSupportPurposes, bool acceptAds)
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            // Init text
            TextContent = GetTextContent();

            // Init values
            AcceptActivationStorage = acceptActivationStorage;
            AcceptSupportPurposes = acceptSupportPurposes;
            AcceptAdvertisements = acceptAds;

            // Init commands
            AcceptAllCommand = new RelayCommand(() => AcceptAll());
        }

        #endregion //CONSTRUCTOR_DESTRUCTOR

        #region METHODS

        /// <summary>
        /// Looks up PrivacyAndConsent_ plus the upper-cased stored UI language code, e.g. de gives
        /// PrivacyAndConsent_DE. When that resource is missing or empty, the English text
        /// PrivacyAndConsent_EN is used instead.
        /// </summary>
        private string GetTextContent()
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            string result = "";
            result = Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.RegisterLicensePages.RegisterLicensePagesResources
               .ResourceManager.GetString("PrivacyAndConsent_" + Common.SystemSettings.CommonLanguageSettings.StoredUILanguageCode.ToUpper());
            if (string.IsNullOrEmpty(result))
            {
                // Get english version
                result = Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.RegisterLicensePages.RegisterLicensePagesResources
               .ResourceManager.GetString("PrivacyAndConsent_EN");
            }
            return result;
        }

        /// <summary>
        /// The chained assignment runs right to left, so AcceptAdvertisements is set first, then
        /// AcceptSupportPurposes, then AcceptActivationStorage; flags that are already true raise
        /// nothing.
        /// </summary>
        private void AcceptAll()
        {
            bool value = AcceptSupportPurposes = AcceptAdvertisements = true;
            AcceptActivationStorage = value;
        }

        #endregion //METHODS

        #region PROPERTIES

        #region BINDING_PROPERTIES

        /// <summary>
        /// Built once per type, so each raise reuses the same args instead of evaluating an
        /// expression every time.
        /// </summary>
        private static readonly PropertyChangedEventArgs _AcceptActivationStorageChangedArgs = ObservableObject
           .CreateArgs<PrivacyAndConsentVM>(o => o.AcceptActivationStorage);

        private static readonly PropertyChangedEventArgs _AcceptSupportPurposesChangedArgs = ObservableObject
           .CreateArgs<PrivacyAndConsentVM>(o => o.AcceptSupportPurposes);

        private static readonly PropertyChangedEventArgs _AcceptAdvertisementsChangedArgs = ObservableObject
           .CreateArgs<PrivacyAndConsentVM>(o => o.AcceptAdvertisements);

        private static readonly PropertyChangedEventArgs _NotAllConditionsAcceptedChangedArgs = ObservableObject
         .CreateArgs<PrivacyAndConsentVM>(o => o.NotAllConditionsAccepted);

        #endregion //BINDING_PROPERTIES

        public string TextContent { get; private set; }
        public bool AcceptActivationStorage 
        { 
            get
            {
                return _acceptActivationStorage;
            }

            set 
            {
                // The equality guard keeps repeated writes of the same value from raising
                // notifications or the event.
                if (_acceptActivationStorage != value)
                {
                    _acceptActivationStorage = value;
                    RaisePropertyChanged(_AcceptActivationStorageChangedArgs);
                    // NotAllConditionsAccepted is computed and has no setter, so each flag setter
                    // has to announce that it may have changed.
                    RaisePropertyChanged(_NotAllConditionsAcceptedChangedArgs);
                    AcceptConditionsChanged?.Invoke();
                }
            }
        }
        public bool AcceptSupportPurposes
        {
            get
            {
                return _acceptSupportPurposes;
            }

            set
            {
                if (_acceptSupportPurposes != value)
                {
                    _acceptSupportPurposes = value;
                    RaisePropertyChanged(_AcceptSupportPurposesChangedArgs);
                    RaisePropertyChanged(_NotAllConditionsAcceptedChangedArgs);
                    AcceptConditionsChanged?.Invoke();
                }
            }
        }
        public bool AcceptAdvertisements
        {
            get
            {
                return _acceptAdvertisements;
            }

            set
            {
                if (_acceptAdvertisements != value)
                {
                    _acceptAdvertisements = value;
                    RaisePropertyChanged(_AcceptAdvertisementsChangedArgs);
                    RaisePropertyChanged(_NotAllConditionsAcceptedChangedArgs);
                }
            }
        }

        /// <summary>
        /// True unless all three flags are true; for example true, true, false gives true, and only
        /// true, true, true gives false.
        /// </summary>
        public bool NotAllConditionsAccepted
        {
            get
            {
                return !(AcceptActivationStorage && AcceptSupportPurposes && AcceptAdvertisements);
            }
        }

        #endregion //PROPERTIES

        #region COMMANDS

        public RelayCommand AcceptAllCommand{ get; private set; }

        #endregion //COMMANDS
    }
}
