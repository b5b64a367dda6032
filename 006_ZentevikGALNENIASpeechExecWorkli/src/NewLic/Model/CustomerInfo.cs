/*
 * Holds a customer's registration details as observable properties for data binding, fills them
 * from the user demographics file, and builds an accent-free copy. Each notifying setter stores a
 * new value and raises PropertyChanged only when the value differs, reusing one cached static
 * event args object per property. UpdateDataFromProductInfoFile maps demographic entries onto the
 * properties and resolves the codes through UserDemographicsConstants. CreateCopyWithoutAccents
 * then derives a new instance from the filled one.
 */
using System.Linq;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using SpExec.Property.UI.UserProperty;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model
{
    public class CustomerInfo : ObservableObject
    {
        #region constants
        public const string KeyNameFirstName = "FirstName";
        public const string KeyNameLastName = "LastName";
        public const string KeyNameEmailAddress = "EmailAddress";
        public const string KeyNameCompanyName = "CompanyName";
        public const string KeyNameFieldOfProfession = "FieldOfProfession";
        public const string KeyNameCountry = "Country";
        public const string KeyNameAllowAdvertisementBool = "AllowAdvertisementBool";
        
        #endregion
        #region fields
        private string _firstName = null;
        private string _lastName = null;
        private string _email = null;
        private string _companyName = null;
        private string _fieldOfProfession = null;
        private string _country = null;
        /// <summary>
        /// Kept as an int: UpdateDataFromProductInfoFile stores 1 when advertisements are accepted
        /// and 0 otherwise.
        /// </summary>
        private int _allowAdvertisement = 0;
        private bool _needToRegister = false;
        #endregion
        #region constructors
        public CustomerInfo()
        {
            Trace.LogEnter(nameof(CustomerInfo), nameof(CustomerInfo));
        }

        #endregion
        #region methods
        /// <summary>
        /// Reads the demographics file anew on each call and overwrites the name, contact,
        /// profession, country and advertisement properties, each setter raising PropertyChanged
        /// when its value changes.
        /// </summary>
        internal virtual void UpdateDataFromProductInfoFile(ProductType productType)
        {
            Trace.LogEnter(nameof(CustomerInfo), nameof(UpdateDataFromProductInfoFile));

            var demoInfo = new UserDemographicsHelper().ReadUserDemographicsFile();

            FirstName = demoInfo.RegInfo.GetValueIfExist(KeyNameFirstName);
            LastName = demoInfo.RegInfo.GetValueIfExist(KeyNameLastName);
            // The demographics file uses its own value names here (Email, Company, IndustryCode,
            // CountryCode), which differ from the KeyName constants declared above.
            Email = demoInfo.RegInfo.GetValueIfExist("Email");
            CompanyName = demoInfo.RegInfo.GetValueIfExist("Company");
            FieldOfProfession = demoInfo.RegInfo.GetValueIfExist("IndustryCode");
            // The industry code read into FieldOfProfession is the key into IndustryCodes; when no
            // code was read the lookup is skipped and FieldOfProfessionCode becomes null.
            FieldOfProfessionCode =
                FieldOfProfession != null ? UserDemographicsConstants.IndustryCodes.GetValueIfExist(FieldOfProfession) : null;
            CountryCode = demoInfo.RegInfo.GetValueIfExist("CountryCode");
            // SingleOrDefault gives null when no country entry has this code and throws if more
            // than one does.
            var countryObj = UserDemographicsConstants.Countries.SingleOrDefault(x => (string)x.Value == CountryCode);
            // The entry's DisplayValue serves as a resource key, so Country holds the localized
            // country name; ResourceManager.GetString yields null for a key it does not find.
            Country = countryObj != null ? CommonStrings.ResourceManager.GetString(countryObj.DisplayValue) : null;
            AllowAdvertisement = demoInfo.AcceptAdvertisements ? 1 : 0;
        }

        /// <summary>
        /// Only the free-text fields go through RemoveAllAccents; the country and profession values
        /// and codes are copied unchanged. NeedToRegister is not set, so the copy holds false.
        /// </summary>
        internal virtual CustomerInfo CreateCopyWithoutAccents()
        {
            Trace.LogEnter(nameof(CustomerInfo), nameof(CreateCopyWithoutAccents));

            var converter = ObjectFactory.GetInstance<StringManipulator>();
            return new CustomerInfo()
                       {
                           FirstName = converter.RemoveAllAccents(FirstName),
                           LastName = converter.RemoveAllAccents(LastName),
                           Email = converter.RemoveAllAccents(Email),
                           CompanyName = converter.RemoveAllAccents(CompanyName),                           
                           Country = Country,
                           CountryCode = CountryCode,
                           FieldOfProfession = FieldOfProfession,
                           FieldOfProfessionCode = FieldOfProfessionCode,
                           AllowAdvertisement = this.AllowAdvertisement
                       };
        }
        #endregion
        #region properties

        public string FirstName
        {
            get => _firstName;
            // String != compares contents, so assigning an equal string raises no PropertyChanged.
            set
            {
                if (_firstName != value)
                {
                    _firstName = value;
                    RaisePropertyChanged(_FirstNameChangedArgs);
                }
            }
        }

        public string LastName
        {
            get => _lastName;
            set
            {
                if (_lastName != value)
                {
                    _lastName = value;
                    RaisePropertyChanged(_LastNameChangedArgs);
                }
            }
        }

        /// <summary>
        /// Concatenates with a space, and a null part becomes empty, so FirstName "Ann" with
        /// LastName null gives "Ann ". Setting FirstName or LastName raises no change event for
        /// Name.
        /// </summary>
        public string Name => FirstName + " " + LastName;

        public string Email
        {
            get => _email;
            set
            {
                if (_email != value)
                {
                    _email = value;
                    RaisePropertyChanged(_EmailChangedArgs);
                }
            }
        }

        public string CompanyName
        {
            get => _companyName;
            set
            {
                if (_companyName != value)
                {
                    _companyName = value;
                    RaisePropertyChanged(_CompanyNameChangedArgs);
                }
            }
        }

        public string FieldOfProfession
        {
            get => _fieldOfProfession;
            set
            {
                if (_fieldOfProfession != value)
                {
                    _fieldOfProfession = value;
                    RaisePropertyChanged(_FieldOfProfessionChangedArgs);
                }
            }
        }

        /// <summary>
        /// Plain auto-property: assigning it raises no PropertyChanged, unlike the notifying
        /// properties around it.
        /// </summary>
        public string FieldOfProfessionCode { get; set; }

        public string Country
        {
            get => _country;
            set
            {
                if (_country != value)
                {
                    _country = value;
                    RaisePropertyChanged(_CountryChangedArgs);
                }
            }
        }

        /// <summary>
        /// Also a plain auto-property; UpdateDataFromProductInfoFile sets it before using it to
        /// look up Country.
        /// </summary>
        public string CountryCode { get; set; }

		public int AllowAdvertisement
        {
            get => _allowAdvertisement;
            set
            {
                if (_allowAdvertisement != value)
                {
                    _allowAdvertisement = value;
                    RaisePropertyChanged(_AllowAdvertisementChangedArgs);
                }
            }
        }

        /// <summary>
        /// Not filled from the demographics file, so it keeps its value across
        /// UpdateDataFromProductInfoFile calls.
        /// </summary>
        public bool NeedToRegister
        {
            get => _needToRegister;
            set
            {
                if (_needToRegister != value)
                {
                    _needToRegister = value;
                    RaisePropertyChanged(_needToRegisterChangedArgs);
                }
            }
        }
		

        #region Properties.PropertyChanged.Args

        /// <summary>
        /// Created once per type from a property lambda and shared by all instances, so the setters
        /// allocate no event args.
        /// </summary>
        private static readonly PropertyChangedEventArgs _FirstNameChangedArgs = CreateArgs<CustomerInfo>(o => o.FirstName);
        private static readonly PropertyChangedEventArgs _LastNameChangedArgs = CreateArgs<CustomerInfo>(o => o.LastName);
        private static readonly PropertyChangedEventArgs _EmailChangedArgs = CreateArgs<CustomerInfo>(o => o.Email);
        private static readonly PropertyChangedEventArgs _CompanyNameChangedArgs = CreateArgs<CustomerInfo>(o => o.CompanyName);
        private static readonly PropertyChangedEventArgs _FieldOfProfessionChangedArgs = CreateArgs<CustomerInfo>(o => o.FieldOfProfession);
        private static readonly PropertyChangedEventArgs _CountryChangedArgs = CreateArgs<CustomerInfo>(o => o.Country);
        private static readonly PropertyChangedEventArgs _AllowAdvertisementChangedArgs = CreateArgs<CustomerInfo>(o => o.AllowAdvertisement);
		private static readonly PropertyChangedEventArgs  _needToRegisterChangedArgs = CreateArgs<CustomerInfo>(o => o.NeedToRegister);
        #endregion


        #endregion
    }
}
