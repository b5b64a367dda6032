/*
 * Holds the observable license status of one product for the WPF layer: its state, expiration,
 * fulfillment id, product key and which license commands may be offered. UpdateLicenseInfo takes a
 * license specification from the licensing layer, derives a state from its fulfillment type and
 * expiration date, and merges it with the current state so that a stronger state is not lowered.
 * Each accepted State assignment recomputes the command flags and, while activation is pending,
 * fetches the offline short code again from NewLicController. The product key is read from the
 * registry on demand, and a common demo key changes how a Trial state is reported.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    public class ProductInfo : ObservableObject
    {
        /// <summary>
        /// Name and LicenseVersion are what equality compares, so they are fixed here.
        /// ResetLicenseInfo then puts the object into NonExisting, which also sets the first
        /// command flags through the State setter.
        /// </summary>
        internal ProductInfo(LicenseVersion version, ProductName name, FeatureName[] features)
        {
            Trace.LogEnter();
            Name            = name;
            LicenseVersion  = version;
            Features        = features;
            Errors          = new Dictionary<DateTime, LicenseError>();
            ResetLicenseInfo();
            
            // Links ExpirationDate to the properties computed from it, so that bindings to
            // IsExpired, RemainingDays and ExpirationDateFormatted are notified when only the date
            // changes.
            this.AddPropertyDependecy(this, m => m.ExpirationDate, m => m.IsExpired);
            this.AddPropertyDependecy(this, m => m.ExpirationDate, m => m.RemainingDays);
            this.AddPropertyDependecy(this, m => m.ExpirationDate, m => m.ExpirationDateFormatted);
        }

        /// <summary>
        /// Copies fulfillment id and expiration from the specification, then works out the state
        /// the license itself implies and merges it into State. The current State takes part in the
        /// merge, so calling this for several specifications in turn keeps the strongest result.
        /// </summary>
        internal virtual void UpdateLicenseInfo(ProductLicenseSpecification productLicenseSpecification)
        {
            Trace.LogEnter();

            // Checks the specification against this product's features and version before any
            // field of this object is touched.
            productLicenseSpecification.CheckForExactMatchingFeatures(Features, LicenseVersion);

            FulfillmentID  = productLicenseSpecification.GetFulfillmentId();
            ExpirationDate = productLicenseSpecification.GetExpirationDate();

            // Without the TrustTime flag the license clock is not trusted. The product is forced
            // to Expired and flagged as tampered, so ExpirationDateFormatted shows the mismatch
            // text, and the merge below is skipped. IsTimeTampered stays set until
            // ResetLicenseInfo runs.
            if ((productLicenseSpecification.GetTrustFlags() & TrustFlags.TrustTime) == 0)
            {
                State = LicenseState.Expired;
                IsTimeTampered = true;
                return;
            }

            // Fulfillment types not handled below leave this at NonExisting, which the merge
            // switch ignores, so State is left unchanged for them.
            LicenseState licenseStateFromGalnenia = LicenseState.NonExisting;

            switch (productLicenseSpecification.GetFulfillmentType())
            {
                // A short-code fulfillment counts as an offline activation. IsActivatedOffline is
                // only ever set to true in this class.
                case FulfillmentTypes.ShortCode:
                    licenseStateFromGalnenia = LicenseState.Activated;
                    IsActivatedOffline  = true;
                    break;
                case FulfillmentTypes.PublisherActivation: //Pull  Dictate is Activated
                    // The date decides the state. A date before today gives Expired,
                    // DateTime.MaxValue gives Activated, and any other date gives Demo. For
                    // example, a date ten days ahead yields Demo.
                    licenseStateFromGalnenia = ExpirationDate < DateTime.Now.Date ? LicenseState.Expired : ExpirationDate == DateTime.MaxValue ? LicenseState.Activated : LicenseState.Demo;
                    break;
                case FulfillmentTypes.Trial: //PullTranscribe is Trial
                    // A date before today gives Expired, otherwise Trial. A license that expires
                    // today is still Trial, because only the date part of Now is compared.
                    licenseStateFromGalnenia = ExpirationDate < DateTime.Now.Date ? LicenseState.Expired : LicenseState.Trial;
                    break;
            }

            // An activated product is never lowered by a later specification.
            if (State == LicenseState.Activated)
            {
                return;
            }

            // Merge rules: Activated always wins. Trial only replaces Expired or NonExisting. Demo
            // replaces anything but ActivationPending. Expired only fills NonExisting. State is
            // read through its getter, so a Trial installed with a common demo key reads as
            // NonExisting and can be replaced by Expired.
            switch (licenseStateFromGalnenia)
            {
                case LicenseState.Activated:
                    State = licenseStateFromGalnenia;
                    break;
                case LicenseState.Trial:
                    if (State != LicenseState.Expired && State != LicenseState.NonExisting)
                        break;
                    State = licenseStateFromGalnenia;
                    break;
                case LicenseState.Demo:
                    if (State != LicenseState.ActivationPending && State != LicenseState.Activated)
                    {
                        State = licenseStateFromGalnenia;
                    }
                    break;
                case LicenseState.Expired:
                    if (State == LicenseState.NonExisting)
                    {
                        State = licenseStateFromGalnenia;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps State to the five command flags. Info is offered in every known state. Activate is
        /// offered in Demo, NonExisting, Trial and Expired. Revoke is offered only when Activated.
        /// Entering a code and cancelling are offered only while ActivationPending. An unknown
        /// state disables all five.
        /// </summary>
        private void UpdateAvailableCommands()
        {
            Trace.LogEnter();

            switch (State)
            {
                case LicenseState.Activated:
                    IsInfoAvailable                     = true;
                    IsActivateAvailable                 = false;
                    IsRevokeAvailable                   = true;
                    IsEnterActivationCodeAvailable      = false;
                    IsCancelPendingActivationAvailable  = false;
                    break;
                case LicenseState.Demo:
                    IsInfoAvailable                     = true;
                    IsActivateAvailable                 = true;
                    IsRevokeAvailable                   = false;
                    IsEnterActivationCodeAvailable      = false;
                    IsCancelPendingActivationAvailable  = false;
                    break;
                case LicenseState.NonExisting:
                case LicenseState.Trial : 
                case LicenseState.Expired:
                    IsInfoAvailable                     = true;
                    IsActivateAvailable                 = true;
                    IsRevokeAvailable                   = false;
                    IsEnterActivationCodeAvailable      = false;
                    IsCancelPendingActivationAvailable  = false;
                    break;
                case LicenseState.ActivationPending:
                    IsInfoAvailable                     = true;
                    IsActivateAvailable                 = false;
                    IsRevokeAvailable                   = false;
                    IsEnterActivationCodeAvailable      = true;
                    IsCancelPendingActivationAvailable  = true;
                    break;
                default:
                    IsInfoAvailable                     = false;
                    IsActivateAvailable                 = false;
                    IsRevokeAvailable                   = false;
                    IsEnterActivationCodeAvailable      = false;
                    IsCancelPendingActivationAvailable  = false;
                    break;
            }

        }

        /// <summary>
        /// Builds a multi-line "label value" text of the product for the clipboard. The key and
        /// short code are refreshed first so the text reflects the registry and pending state at
        /// copy time.
        /// </summary>
        public virtual string GetTextForClipboardCopy()
        {
            Trace.LogEnter();

            string t = "";

            // This also guarantees that ProductKey is not null when ProductKey.Key is read below.
            UpdateProductKeyFromRegistry();
            UpdateActivationShortCodeIfNeeded();

            t += string.Format("{0} {1}{2}" , Strings.TextProductName            , LocalizedName                                                          , Environment.NewLine);
            // The state label is looked up as a resource named "State" plus the enum name, for
            // example "StateTrial". Because the getter is used, a Trial state on a common demo key
            // is shown as NonExisting.
            t += string.Format("{0} {1}{2}" , Strings.TextState                  , Strings.ResourceManager.GetString("State" + State.ToString())          , Environment.NewLine);
            t += string.Format("{0} {1}{2}" , Strings.TextExpirationDate         , ExpirationDateFormatted                                                , Environment.NewLine);
            t += string.Format("{0} {1}{2}" , Strings.TextFulfillmentId          , FulfillmentID                                                          , Environment.NewLine);
            t += string.Format("{0} {1}{2}" , Strings.TextProductKey             , ProductKey.Key                                                         , Environment.NewLine);

            // The short-code line appears only while a non-empty pending code is stored.
            if (IsPendingShortCodeValid)
            {
                t += string.Format("{0} {1}{2}" , Strings.TextActivationShortCode        , PendingShortCode                                               , Environment.NewLine);
            }

            return t;
        }

        /// <summary>
        /// Reads the activation key for this product's two-letter type from the registry. The
        /// speech-recognition products PDSR and PTSR use the SR key, and all other products use the
        /// base key. ProductKey turns a null result into an empty key.
        /// </summary>
        internal virtual void UpdateProductKeyFromRegistry()
        {
            Trace.LogEnter();
            string productKeyFromRegistry;
            if (Name == ProductName.PDSR || Name == ProductName.PTSR)
            {
                productKeyFromRegistry = NewLic.RegistryManagement.NewLicRegistryManager.I.GetProductSpecificSRActivationKey(ProductType);
            }
            else
            {
                productKeyFromRegistry = NewLic.RegistryManagement.NewLicRegistryManager.I.GetProductSpecificBaseActivationKey(ProductType);
            }
            ProductKey = new ProductKey(productKeyFromRegistry);
        }

        #region Private/Internal Methods

        /// <summary>
        /// Returns the license fields to their "no license" values. ProductKey, IsActivatedOffline
        /// and the Errors collection are left as they are.
        /// </summary>
        internal virtual void ResetLicenseInfo()
        {
            Trace.LogEnter();
            FulfillmentID       = "";
            ExpirationDate      = DateTime.MinValue;
            State               = LicenseState.NonExisting;
            PendingShortCode    = "";
            IsTimeTampered      = false;
        }

        /// <summary>
        /// Only in ActivationPending is a short code fetched. Any failure stores an empty code,
        /// which makes IsPendingShortCodeValid false. In other states the previous value is kept.
        /// </summary>
        internal virtual void UpdateActivationShortCodeIfNeeded()
        {
            Trace.LogEnter();

            if (State == LicenseState.ActivationPending)
            {
                try
                {
                    PendingShortCode = NewLicController.I.GetPendingShortCodeForOfflineActivation(this);
                }
                catch
                {
                    PendingShortCode = "";
                }
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// Taken from the first two characters of Name; for example, PDSR parses as ProductType.PD.
        /// It throws if those letters are not a ProductType member.
        /// </summary>
        public ProductType ProductType
        {
            get
            {
                return (ProductType)Enum.Parse(typeof(ProductType), Name.ToString().Substring(0, 2));
            }
        }

        public ProductName Name { get; internal set; }

        /// <summary>
        /// Several product names share one display string. For example, PDUS and PDDR both show
        /// ProductName_PDCO. Any other name is looked up as "ProductName_" plus the enum name.
        /// </summary>
        public virtual string LocalizedName
        {
            get
            {
                switch (Name)
                {
                    case ProductName.PDUB:
                        return Strings.ProductName_PDBI;
                    case ProductName.PDUS:
                        return Strings.ProductName_PDCO;
                    case ProductName.PTUB:
                        return Strings.ProductName_PTBI;
                    case ProductName.PTUS:
                        return Strings.ProductName_PTCO;
                    case ProductName.PDDR:
                        return Strings.ProductName_PDCO;
                    case ProductName.PTDR:
                        return Strings.ProductName_PTCO;
                    default:
                        return Strings.ResourceManager.GetString("ProductName_" + Name);
                }
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _StateChangedArgs = CreateArgs<ProductInfo>(o => o.State);
        public virtual LicenseState State
        {
            get
            {
                // A Trial installed with a common demo key is reported as NonExisting. The stored
                // _state keeps Trial, so the setter still compares against the raw value.
                return (_state == LicenseState.Trial && IsInstalledWithCommonDemoKey) ? LicenseState.NonExisting : _state;
            }
            internal set
            {
                // Assigning NonExisting while already NonExisting still passes, so
                // ResetLicenseInfo always raises the change and refreshes the command flags,
                // including on construction.
                if (_state != value || _state == LicenseState.NonExisting)
                {
                    _state = value;
                    RaisePropertyChanged(_StateChangedArgs);

                    UpdateAvailableCommands();
                    UpdateActivationShortCodeIfNeeded();
                }
            }
        }
        private LicenseState _state;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _ExpirationDateChangedArgs = CreateArgs<ProductInfo>(o => o.ExpirationDate);
        public DateTime ExpirationDate
        {
            get
            {
                return _expirationDate;
            }

            internal set
            {
                if (_expirationDate != value)
                {
                    _expirationDate = value;
                    RaisePropertyChanged(_ExpirationDateChangedArgs);
                }
            }
        }
        private DateTime _expirationDate;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsExpiredChangedArgs = CreateArgs<ProductInfo>(o => o.IsExpired);

        /// <summary>
        /// Empty when there is no license, "-" for a date that never ends, the time-mismatch text
        /// when the clock was not trusted, and otherwise the short date in the current culture.
        /// </summary>
        public virtual string ExpirationDateFormatted
        {
            get
            {
                if (State != LicenseState.NonExisting)
                {
                    if (ExpirationDate == DateTime.MaxValue)
                    {
                        return "-";
                    }
                    else
                    {
                        if (IsTimeTampered)
                            return Strings.TextTimeMismatch;
                        return ExpirationDate.ToShortDateString();
                    }
                }
                return "";
            }
        }

        public virtual int RemainingDays
        {
            get
            {
                if (ExpirationDate == DateTime.MaxValue)
                {
                    return int.MaxValue;
                }
                
                // Today counts as a remaining day. An expiration today gives 0 + 1 = 1, and one
                // that expired yesterday gives -1 + 1 = 0. A never-ending date returns
                // int.MaxValue instead.
                return (ExpirationDate.Date - DateTime.Now.Date).Days + 1;
            }
        }

        public string FulfillmentID { get; internal set; }

        public LicenseVersion LicenseVersion { get; private set; }
        
        public Dictionary<DateTime, LicenseError> Errors { get; private set; }

        public FeatureName[]  Features       { get; private set; }

        /// <summary>
        /// True from the day after the expiration date, since RemainingDays is then 0 or less.
        /// Never true for DateTime.MaxValue.
        /// </summary>
        public bool IsExpired
        {
            get
            {
                return (RemainingDays <= 0);
            }
        }

        /// <summary>
        /// False until a key has been loaded, for example before UpdateProductKeyFromRegistry has
        /// run.
        /// </summary>
        public virtual bool IsInstalledWithCommonDemoKey
        {
            get
            {
                var productKey = ProductKey;
                return productKey != null && productKey.IsCommonDemoKeyForProductType(ProductType);
            }
        }

        private static readonly System.ComponentModel.PropertyChangedEventArgs _ProductKeyChangedArgs = CreateArgs<ProductInfo>(o => o.ProductKey);
        public virtual ProductKey ProductKey
        {
            get 
            {
                return _productKey; 
            }
            set 
            {
                if (_productKey != value)
                {
                    _productKey = value;
                    RaisePropertyChanged(_ProductKeyChangedArgs);
                }
            }
        }  
        private ProductKey _productKey;

        #region Available Commands

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsInfoAvailableChangedArgs = CreateArgs<ProductInfo>(o => o.IsInfoAvailable);
        public bool IsInfoAvailable
        {
            get
            {
                return _isInfoAvailable;
            }

            internal set
            {
                if (_isInfoAvailable != value)
                {
                    _isInfoAvailable = value;
                    RaisePropertyChanged(_IsInfoAvailableChangedArgs);
                }
            }
        }
        private bool _isInfoAvailable;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsActivateAvailableChangedArgs = CreateArgs<ProductInfo>(o => o.IsActivateAvailable);
        public bool IsActivateAvailable
        {
            get
            {
                return _isActivateAvailable;
            }

            internal set
            {
                if (_isActivateAvailable != value)
                {
                    _isActivateAvailable = value;
                    RaisePropertyChanged(_IsActivateAvailableChangedArgs);
                }
            }
        }
        private bool _isActivateAvailable;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsRevokeAvailableChangedArgs = CreateArgs<ProductInfo>(o => o.IsRevokeAvailable);
        public bool IsRevokeAvailable
        {
            get { return _isRevokeAvailable; }

            internal set
            {
                if (_isRevokeAvailable != value)
                {
                    _isRevokeAvailable = value;
                    RaisePropertyChanged(_IsRevokeAvailableChangedArgs);
                }
            }
        }
        private bool _isRevokeAvailable;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsEnterActivationCodeAvailableChangedArgs = CreateArgs<ProductInfo>(o => o.IsEnterActivationCodeAvailable);
        public bool IsEnterActivationCodeAvailable
        {
            get { return _isEnterActivationCodeAvailable; }
            internal set
            {
                if (_isEnterActivationCodeAvailable != value)
                {
                    _isEnterActivationCodeAvailable = value;
                    RaisePropertyChanged(_IsEnterActivationCodeAvailableChangedArgs);
                }
            }
        }
        private bool _isEnterActivationCodeAvailable;

        private static readonly System.ComponentModel.PropertyChangedEventArgs _IsCancelPendingActivationAvailableChangedArgs = CreateArgs<ProductInfo>(o => o.IsCancelPendingActivationAvailable);
        public bool IsCancelPendingActivationAvailable
        {
            get { return _isCancelPendingActivationAvailable; }
            internal set
            {
                if (_isCancelPendingActivationAvailable != value)
                {
                    _isCancelPendingActivationAvailable = value;
                    RaisePropertyChanged(_IsCancelPendingActivationAvailableChangedArgs);
                }
            }
        }
        private bool _isCancelPendingActivationAvailable;

        #endregion

        public virtual bool IsActivatedOffline   {
            get; private set;
        }

        public string PendingShortCode
        {
            get; private set;
        }

        public bool IsPendingShortCodeValid
        {
            get
            {
                return !String.IsNullOrEmpty(PendingShortCode);
            }
        }

        public bool IsTimeTampered { get; internal set; }

        #endregion

        #region Equality and comparison

        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise products match by Name and
        /// LicenseVersion only, whatever their license state.
        /// </summary>
        public static bool operator ==(ProductInfo a, ProductInfo b)
        {
            if (object.Equals(a, null) && object.Equals(b, null))
                return true;

            if( object.Equals(a, null) || object.Equals(b, null))
                return false;

            return a.Name == b.Name && a.LicenseVersion == b.LicenseVersion ;
        }

        public static bool operator !=(ProductInfo a, ProductInfo b)
        {
            return !(a == b);
        }

        /// <summary>
        /// A non-ProductInfo argument becomes null through the cast and therefore compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return this == obj as ProductInfo;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

    }
}
