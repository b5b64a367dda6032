using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text.RegularExpressions;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Common.Resources.Properties;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.Property.DataTypes;
using SpExec.Property.UI.UserProperty;

namespace SpExec.Property.Interface
{
    /// <summary>
    /// One field of a user form (e.g. the registration's e-mail, name or country): a text or a
    /// choice, with validation errors under "Value" that notify bindings.
    /// The class sits in SpExec.Property.Interface while its helper types sit in the namespace
    /// SpExec.Property.UI.UserProperty, so that both "UserProperty" as a type and
    /// "SpExec.Property.UI.UserProperty" as a namespace resolve for callers.
    /// </summary>
    public class UserProperty : ValidationObservableObject
    {
        private static readonly Regex EmailPattern = new Regex(@"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        private static readonly Regex NamePattern = new Regex(@"^\p{L}[\p{L}\p{M} '\-\.]*$");

        private static readonly PropertyChangedEventArgs _ValueChangedArgs = CreateArgs<UserProperty>(o => o.Value);
        private static readonly PropertyChangedEventArgs _EnumValueChangedArgs = CreateArgs<UserProperty>(o => o.EnumValue);
        private static readonly PropertyChangedEventArgs _IsFocusedChangedArgs = CreateArgs<UserProperty>(o => o.IsFocused);
        private static readonly PropertyChangedEventArgs _IsEnabledChangedArgs = CreateArgs<UserProperty>(o => o.IsEnabled);
        private static readonly PropertyChangedEventArgs _PropertyDataTypeChangedArgs = CreateArgs<UserProperty>(o => o.PropertyDataType);

        private object _value;
        private SelectableEnumValuePair _enumValue;
        private bool _isFocused;
        private bool _isEnabled = true;
        private IPropertyDataType _propertyDataType;
        private List<UserPropertyValidationConstraint> _constraints;

        /// <summary>
        /// The registration form's choice lists as seen from this class
        /// (<c>UserProperty.UserDemographicsConstants.Industries</c>); the lists themselves are in
        /// the namespace SpExec.Property.UI.UserProperty.
        /// </summary>
        public static class UserDemographicsConstants
        {
            /// <summary>Industries (fields of profession) by their stored value.</summary>
            public static SelectableEnumValuePair[] Industries
            {
                get { return global::SpExec.Property.UI.UserProperty.UserDemographicsConstants.Industries; }
            }
        }

        /// <summary>Raised with the new value after <see cref="Value"/> changed.</summary>
        public event Action<object> ValueChanged;

        /// <summary>Raised with the chosen value (and false) after <see cref="EnumValue"/> changed.</summary>
        public event Action<object, bool> EnumValueChanged;

        /// <summary>Editor of the field.</summary>
        public UserPropertyType Type { get; set; }

        /// <summary>Label of the field.</summary>
        public string PropertyName { get; set; }

        /// <summary>Hint shown in the empty field.</summary>
        public string HintText { get; set; }

        /// <summary>Whether the form checks this field on its own (e.g. the e-mail fields).</summary>
        public bool IsValidationNeeded { get; set; }

        /// <summary>Values offered for completion.</summary>
        public IEnumerable PreDefinedValues { get; set; }

        /// <summary>
        /// Text of the field; null means not filled in yet and shows no error. Setting it
        /// validates it.
        /// </summary>
        public object Value
        {
            get
            {
                return _value;
            }
            set
            {
                if (!Equals(_value, value))
                {
                    Trace.LogEnter("UserProperty", "Value");
                    _value = value;
                    ValidateValue();
                    RaisePropertyChanged(_ValueChangedArgs);
                    Action<object> handler = ValueChanged;
                    if (handler != null)
                    {
                        handler(value);
                    }
                }
            }
        }

        /// <summary>Chosen item of an <see cref="UserPropertyType.Enumeration"/> field.</summary>
        public SelectableEnumValuePair EnumValue
        {
            get
            {
                return _enumValue;
            }
            set
            {
                if (_enumValue != value)
                {
                    _enumValue = value;
                    RaisePropertyChanged(_EnumValueChangedArgs);
                    Action<object, bool> handler = EnumValueChanged;
                    if (handler != null)
                    {
                        handler(value == null ? null : value.Value, false);
                    }
                }
            }
        }

        /// <summary>Choices of an enumeration field (an <see cref="EnumPropertyDataType"/>).</summary>
        public IPropertyDataType PropertyDataType
        {
            get
            {
                return _propertyDataType;
            }
            set
            {
                if (_propertyDataType != value)
                {
                    _propertyDataType = value;
                    RaisePropertyChanged(_PropertyDataTypeChangedArgs);
                }
            }
        }

        /// <summary>Rules the text is held to, checked in order; the first that fails gives the error.</summary>
        public List<UserPropertyValidationConstraint> Constraints
        {
            get
            {
                return _constraints;
            }
            set
            {
                _constraints = value;
                ValidateValue();
            }
        }

        /// <summary>Whether the field should have the keyboard focus.</summary>
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                if (_isFocused != value)
                {
                    _isFocused = value;
                    RaisePropertyChanged(_IsFocusedChangedArgs);
                }
            }
        }

        /// <summary>Whether the field can be edited; true for a new field.</summary>
        public bool IsEnabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                if (_isEnabled != value)
                {
                    _isEnabled = value;
                    RaisePropertyChanged(_IsEnabledChangedArgs);
                }
            }
        }

        /// <summary>
        /// Checks the text against the constraints and sets or clears the error of "Value". A field
        /// not filled in yet (null) has no error.
        /// </summary>
        public void ValidateValue()
        {
            Trace.LogEnter("UserProperty", "ValidateValue");
            string error = null;
            if (_value != null && _constraints != null)
            {
                string text = Convert.ToString(_value, CultureInfo.CurrentCulture).Trim();
                foreach (UserPropertyValidationConstraint constraint in _constraints)
                {
                    error = Check(text, constraint);
                    if (error != null)
                    {
                        break;
                    }
                }
            }
            if (error != null)
            {
                SetError(_ValueChangedArgs.PropertyName, error);
            }
            else
            {
                ClearError(_ValueChangedArgs.PropertyName);
            }
        }

        private static string Check(string text, UserPropertyValidationConstraint constraint)
        {
            switch (constraint.ValidationKey)
            {
                case UserPropertyValidationKey.Email:
                    return EmailPattern.IsMatch(text) ? null : Resources.ValidationErrorEmail;
                case UserPropertyValidationKey.EqualsValue:
                    string other = Convert.ToString(constraint.ValidationValue, CultureInfo.CurrentCulture) ?? string.Empty;
                    return string.Equals(text, other.Trim(), StringComparison.Ordinal) ? null : Resources.ValidationErrorNotEqual;
                case UserPropertyValidationKey.MinLength:
                    int minLength = Convert.ToInt32(constraint.ValidationValue, CultureInfo.InvariantCulture);
                    return text.Length == 0 || text.Length >= minLength
                        ? null
                        : string.Format(CultureInfo.CurrentCulture, Resources.ValidationErrorMinLength, minLength);
                case UserPropertyValidationKey.Name:
                    bool mandatory = constraint.ValidationValue is bool && (bool)constraint.ValidationValue;
                    if (text.Length == 0)
                    {
                        return mandatory ? Resources.ValidationErrorMandatory : null;
                    }
                    return NamePattern.IsMatch(text) ? null : Resources.ValidationErrorName;
                case UserPropertyValidationKey.PhoneNonZeroLength:
                    return text.Length > 0 ? null : Resources.ValidationErrorPhone;
                default:
                    return null;
            }
        }
    }
}
