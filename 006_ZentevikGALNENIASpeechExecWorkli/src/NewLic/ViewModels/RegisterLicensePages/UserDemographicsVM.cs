/*
 * Builds the contact and demographics form of the registration wizard as a fixed, ordered list of
 * fourteen UserProperty items, prefilled from a string dictionary of stored registration data. Two
 * pieces of wiring link items: the confirmation email keeps an equality constraint pointed at the
 * current email, and a country change swaps the state/province choices, enabling that item only
 * for US, CA and AU. ValidateFields and ValidateEmailFields walk the list to check it, and RegInfo
 * turns the items back into a dictionary by list position. The order built in FillItems is
 * therefore a contract with RegInfo.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;
using SpExec.Property.UI.UserProperty;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels.RegisterLicensePages
{
    #region USER_DEMOGRAPHICS_VM

    public class UserDemographicsVM : ObservableObject
    {
        #region CONSTRUCTOR_DESTRUCTOR

        public UserDemographicsVM(Dictionary<string, string> regInfo)
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            // FillItems sets Items here, so the list exists before any other member is used.
            FillItems(regInfo);
        }

        #endregion //CONSTRUCTOR_DESTRUCTOR

        #region METHODS

        /// <summary>
        /// Returns false if any text box is still null or any item reports errors, and moves focus
        /// to the first flagged item. Example with items A valid, B null and C erroneous, and
        /// setStringValues true: B gets an empty string, the result is false and B takes focus.
        /// With setStringValues false, B only turns the result false, and C takes focus.
        /// </summary>
        public bool ValidateFields(bool setStringValues = true)
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            // Items must still hold the List<UserProperty> built in FillItems; with any other
            // collection this cast yields null and the ForEach call throws.
            var targets = Items as List<UserProperty>;
            var result = true;
            var scroll2error = false;
            var cntControl = false;

            // Focus is cleared on all items first, so at most one item ends up focused.
            targets.ForEach(x => x.IsFocused = false);
            foreach (var p in targets)
            {
                if (p.Type == UserPropertyType.TextBox && p.Value == null)
                {
                    // A null text box counts as a failure either way; only when setStringValues is
                    // true does it also get an empty string and qualify for focus.
                    if (setStringValues)
                    {
                        cntControl = true;
                        p.Value = "";
                    }
                    result = false;
                }
                else if (p.Errors.Any())
                {
                    cntControl = true;
                    result = false;
                }
                // cntControl is never reset, and scroll2error blocks every later item, so focus
                // lands only on the item where the first flag was raised.
                if (cntControl == true && scroll2error == false)
                {
                    p.IsFocused = true;
                    scroll2error = true;
                }
            }
            return result;
        }

        /// <summary>
        /// Only items with IsValidationNeeded decide the result, and FillItems sets that on the two
        /// email boxes. Every null text box, checked or not, is given an empty string.
        /// </summary>
        public bool ValidateEmailFields()
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);
            var result = true;

            var targets = Items as List<UserProperty>;
            foreach (var p in targets)
            {
                if (p.IsValidationNeeded)
                {
                    if (p.Type == UserPropertyType.TextBox && p.Value == null)
                    {
                        p.Value = "";
                        result = false;
                    }
                    else if (p.Errors.Any())
                    {
                        result = false;
                    }
                }
                else
                {
                    if (p.Type == UserPropertyType.TextBox && p.Value == null)
                    {
                        p.Value = "";
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Creates each item, wires the email and country dependencies, and stores the list in
        /// Items in the order RegInfo reads it.
        /// </summary>
        private void FillItems(Dictionary<string, string> regInfo)
        {
            Trace.LogEnter(this.GetType().Name, MethodBase.GetCurrentMethod().Name);

            // Email
            var propEmail = new UserProperty()
            {
                IsValidationNeeded = true,
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsEmail,
                Value = regInfo.GetValueIfExist("Email"),
                HintText = CommonStrings.TextUserDemographicsEmailHint,
                Constraints = new List<UserPropertyValidationConstraint>()
                {                    
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.Email)
                }
            };

            // Confirmation Email
            var propConfirmEmail = new UserProperty()
            {
                IsValidationNeeded = true,
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsConfirmEmail,
                Value = regInfo.GetValueIfExist("Email"),
                HintText = CommonStrings.TextUserDemographicsConfirmEmailHint,
                Constraints = new List<UserPropertyValidationConstraint>()
                {
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.Email),
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.EqualsValue, propEmail.Value)
                }
            };

            // Both email boxes start from the stored Email value, and the EqualsValue constraint
            // captures that starting value. This action refreshes the constraint from
            // propEmail.Value so later comparisons use the email as it currently stands.
            Action<object> emailValidateAction = val =>
            {
                // SingleOrDefault throws if more than one EqualsValue constraint is present; with
                // none it returns null and nothing is updated.
                var equalsConstraint = propConfirmEmail.Constraints.SingleOrDefault(x => x.ValidationKey == UserPropertyValidationKey.EqualsValue);
                if (equalsConstraint != null) equalsConstraint.ValidationValue = propEmail.Value;
            };

            // Order matters: the constraint is refreshed before ValidateValue runs, otherwise the
            // confirmation would be checked against the previous email.
            propEmail.ValueChanged += val =>
            {
                emailValidateAction(val);
                // If Confirm email was entered earlier and Email value is changed, then revalidate conformation email value
                propConfirmEmail.ValidateValue();
            };
            // Editing the confirmation box also refreshes the constraint, but does not revalidate
            // the email box.
            propConfirmEmail.ValueChanged += emailValidateAction;

            // Telephone
            var propTelephone = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsTelephone,
                Value = regInfo.GetValueIfExist("PhoneNr"),
                HintText = CommonStrings.TextUserDemographicsTelephoneHint,
                Constraints = new List<UserPropertyValidationConstraint>()
                {
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.PhoneNonZeroLength),
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.MinLength, 5)
                }
            };

            // First name
            var propFirstName = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsFirstName,
                Value = regInfo.GetValueIfExist("FirstName"),
                HintText = CommonStrings.TextUserDemographicsFirstName,
                Constraints = new List<UserPropertyValidationConstraint>()
                {
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.Name, false),
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.MinLength, 2)
                }
            };

            // Address
            var propAddress = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsAddress,
                Value = regInfo.GetValueIfExist("Address"),
                HintText = CommonStrings.TextUserDemographicsAddressHint
            };

            // Zip code
            var propZipCode = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsZipPostalCode,
                Value = regInfo.GetValueIfExist("ZipCode"),
                HintText = CommonStrings.TextUserDemographicsZipPostalCode
            };

            // Last name
            var propLastName = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsLastName,
                Value = regInfo.GetValueIfExist("LastName"),
                HintText = CommonStrings.TextUserDemographicsLastName,
                Constraints = new List<UserPropertyValidationConstraint>()
                {
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.Name, true),
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.MinLength, 2)
                }
            };

            // City
            var propCity = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsCity,
                Value = regInfo.GetValueIfExist("City"),
                HintText = CommonStrings.TextUserDemographicsCity
            };

            // Company
            var propCompany = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsCompanyName,
                Value = regInfo.GetValueIfExist("Company"),
                HintText = CommonStrings.TextUserDemographicsCompanyName
            };

            // State/Province

            var propStateProvince = new UserProperty()
            {
                Type = UserPropertyType.Enumeration,
                PropertyName = CommonStrings.TextUserDemographicsStateProvince,
                PropertyDataType = new EnumPropertyDataType(UserDemographicsConstants.EmptyState),
                EnumValue = UserDemographicsConstants.EmptyState[0]
            };

            // Country

            var countries = new List<SelectableEnumValuePair>();
            // Display text comes from CommonStrings, using each entry's DisplayValue as the
            // resource key, while the stored value stays the country code.
            foreach (var item in UserDemographicsConstants.Countries)
            {
                countries.Add(new SelectableEnumValuePair(CommonStrings.ResourceManager.GetString(item.DisplayValue), item.Value));
            }

            var propCountries = new UserProperty()
            {
                Type = UserPropertyType.Enumeration,
                PropertyName = CommonStrings.TextUserDemographicsCountry,
                PropertyDataType = new EnumPropertyDataType(countries.ToArray())
            };

            // Rebuilds the state/province choices for a country code and picks the selected entry.
            // The second argument says whether to restore the stored state.
            Action<object, bool> countryChangedAction = (countryValue, initFromXml) =>
            {
                SelectableEnumValuePair[] enumValues;
                // Only US, CA and AU have state lists; any other code gets EmptyState and disables
                // the item.
                switch ((string)countryValue)
                {
                    case "US":
                        enumValues = UserDemographicsConstants.UsaStates;
                        propStateProvince.IsEnabled = true;
                        break;
                    case "CA":
                        enumValues = UserDemographicsConstants.CanadaStates;
                        propStateProvince.IsEnabled = true;
                        break;
                    case "AU":
                        enumValues = UserDemographicsConstants.AustraliaStates;
                        propStateProvince.IsEnabled = true;
                        break;
                    default:
                        enumValues = UserDemographicsConstants.EmptyState;
                        propStateProvince.IsEnabled = false;
                        break;
                }
                // The choices are replaced with a new data type instance rather than by changing
                // the old list.
                propStateProvince.PropertyDataType = new EnumPropertyDataType(enumValues);

                // Selecting property value based on value stored in file
                var storedStateProvince = regInfo.GetValueIfExist("StateProvince");
                if (!string.IsNullOrEmpty(storedStateProvince))
                {
                    try
                    {
                        // Without an underscore, IndexOf returns -1 and Remove throws
                        // ArgumentOutOfRangeException; the error is logged and the whole string is
                        // then compared as it is.
                        storedStateProvince = storedStateProvince.Remove(storedStateProvince.IndexOf('_'));
                    }
                    catch(Exception ex)
                    {
                        Trace.LogError(ex);
                        // Stored state is corrupted - will take first item from collection
                    }                   
                }
                // SingleOrDefault throws if two entries share the code; a code with no match
                // yields null.
                var storedStateEnumValue = enumValues.SingleOrDefault(x => (string)x.Value == storedStateProvince);
                // The stored state is restored only when initFromXml is true and the code exists
                // for the current country. Otherwise the first entry is selected, which needs
                // every state list to have at least one entry.
                if (initFromXml && storedStateEnumValue != null)
                {
                    propStateProvince.EnumValue = storedStateEnumValue;
                }
                else
                {
                    propStateProvince.EnumValue = enumValues[0];
                }
            };

            // The initial country comes from the stored CountryCode, then from the registry's
            // two-letter code, then from the first list entry.
            var storedCountryCode = regInfo.GetValueIfExist("CountryCode");
            var storedCountryEnumValue = countries.SingleOrDefault(x => (string)x.Value == storedCountryCode);
            if (storedCountryEnumValue != null)
            {
                propCountries.EnumValue = storedCountryEnumValue;
            }
            else
            {
                // Try to get country from registry
                var regCountryCode = CommonRegistrySettings.CommonInstance.TwoLetterCountryCode;
                var regCountryEnumValue = countries.SingleOrDefault(x => (string)x.Value == regCountryCode);
                if (regCountryEnumValue != null)
                {
                    propCountries.EnumValue = regCountryEnumValue;
                }
                else
                {
                    propCountries.EnumValue = countries[0];
                }
            }


            // Runs once with true before subscribing, so the state list matches the initial
            // country and the stored state is restored; later changes arrive through
            // EnumValueChanged.
            countryChangedAction(propCountries.EnumValue.Value, true);
            propCountries.EnumValueChanged += countryChangedAction;


            // Industry

            var propIndustry = new UserProperty()
            {
                Type = UserPropertyType.Enumeration,
                PropertyName = CommonStrings.TextUserDemographicsIndustry,
                PropertyDataType = new EnumPropertyDataType(UserDemographicsConstants.Industries)
            };

            // Same fallback as for the country but without the registry step: the stored
            // IndustryCode, else the first industry.
            var storedIndustryCode = regInfo.GetValueIfExist("IndustryCode");

            var storedIndustryEnumValue = UserDemographicsConstants.Industries.SingleOrDefault(x => (string)x.Value == storedIndustryCode);
            if (storedIndustryEnumValue != null)
            {
                propIndustry.EnumValue = storedIndustryEnumValue;
            }
            else
            {
                propIndustry.EnumValue = UserDemographicsConstants.Industries[0];
            }

            // Place of purchase
            var propPlaceOfPurchase = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                PropertyName = CommonStrings.TextUserDemographicsPlaceOfPurchase,
                Value = regInfo.GetValueIfExist("PlaceOfPurchase"),
                HintText = CommonStrings.TextUserDemographicsPlaceOfPurchaseHint
            };

            // This item has no name or constraints, sits at index 8 and is not read back by
            // RegInfo.
            var dragonInvoicesProp = new UserProperty()
            {
                Type = UserPropertyType.TextBox,
                Value = "",
                PreDefinedValues = new string[] { "" }
            };

            // Positions are fixed: RegInfo reads indexes 0, 2 to 7 and 9 to 13, so inserting or
            // reordering items here needs matching changes there.
            Items = new List<UserProperty>
            {
                    propEmail,
                    propConfirmEmail,
                    propFirstName,
                    propLastName,
                    propCompany,
                    propIndustry,
                    propPlaceOfPurchase,
                    propTelephone,
                    dragonInvoicesProp,
                    propAddress,
                    propZipCode,
                    propCity,
                    propCountries,                    
                    propStateProvince
            };
        }

        #endregion //METHODS

        #region PROPERTIES

        #region BINDING_PROPERTIES

        private static readonly PropertyChangedEventArgs _ItemsChangedArgs = ObservableObject
           .CreateArgs<UserDemographicsVM>(o => o.Items);

        #endregion //BINDING_PROPERTIES

        private IEnumerable _items;
        /// <summary>
        /// Typed as IEnumerable for binding, but the methods above and RegInfo cast it back to
        /// List&lt;UserProperty&gt;.
        /// </summary>
        public IEnumerable Items
        {
            get
            {
                return _items;
            }
            set
            {
                // This is a reference comparison: assigning the same list instance raises nothing,
                // even if its contents changed.
                if (!ReferenceEquals(_items, value))
                {
                    _items = value;
                    RaisePropertyChanged(_ItemsChangedArgs);
                }
            }
        }

        /// <summary>
        /// Built afresh on each get, so edits to the returned dictionary do not flow back into the
        /// items.
        /// </summary>
        public Dictionary<string, string> RegInfo
        {
            get
            {
                var properties = Items as List<UserProperty>;

                var regInfo = new Dictionary<string, string>();

                var stateEnum = properties[13].EnumValue;
                // A selected state with a non-empty value is stored as value_display, e.g. NY and
                // New York give NY_New York, which countryChangedAction splits again. An empty
                // value stores an empty string.
                var stateProvinceToStore =
                    !string.IsNullOrEmpty((string) stateEnum.Value) ? (string) stateEnum.Value + "_" + stateEnum.DisplayValue : "";

                Action<string, string> regFieldCreator = (regInfoFieldName, val) =>
                {
                    // Null or empty values become empty strings, so every key is always present.
                    // Add throws on a repeated key, and each name below is used once.
                    regInfo.Add(regInfoFieldName, string.IsNullOrEmpty(val) ? "" : val);
                };

                // The confirmation email at index 1 and the item at index 8 are not stored.
                regFieldCreator("Email", (string) properties[0].Value);
                regFieldCreator("FirstName", (string) properties[2].Value);
                regFieldCreator("LastName", (string) properties[3].Value);
                regFieldCreator("PhoneNr", (string) properties[7].Value);
                regFieldCreator("Company", (string) properties[4].Value);
                regFieldCreator("Address", (string) properties[9].Value);
                regFieldCreator("City", (string) properties[11].Value);
                regFieldCreator("ZipCode", (string) properties[10].Value);
                regFieldCreator("CountryCode", (string) properties[12].EnumValue.Value);
                regFieldCreator("StateProvince", stateProvinceToStore);
                regFieldCreator("IndustryCode", (string) properties[5].EnumValue.Value);
                regFieldCreator("PlaceOfPurchase", (string) properties[6].Value);

                return regInfo;
            }
        }

        #endregion //PROPERTIES
    }
    #endregion //USER_DEMOGRAPHICS_VM
}
