using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.Property.Interface;
using System.Linq;
using SpExec.Common.Resources.Properties;

namespace SpExec.Property.UI.ViewModels
{
    /// <summary>
    /// To display all property types dynamically. Which is generic object instance to bind any kind of dat type with value.
    /// </summary>
    public class DictationProperty : ValidationObservableObject, IDictationProperty
    {

        #region Private fields

        private string m_propertyId;
        protected IPropertyDataType _dataType;
        private IEnumerable _PreDefinedValues;
        protected object _Value;
        private string _PropertyName;
        private bool _IsMandatory;
        private bool _IsReadOnly;
        private bool _IsEnabled;
        private List<ValidationConstraint> _Constraints;
        /// <summary>
        /// Dates outside this range are clamped in the Value setter. DateTime.MinValue and
        /// DateTime.MaxValue are let through unchanged.
        /// </summary>
        private readonly DateTime MinValidDate = new DateTime(1753, 1, 1);
        private readonly DateTime MaxValidDate = new DateTime(9998, 12, 31);

        /// <summary>
        /// True only after the last ValidateValue found no error. Derived classes read it right
        /// after calling the base method.
        /// </summary>
        protected bool _ValueCleared;
        private static readonly PropertyChangedEventArgs _PreDefinedValuesChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.PreDefinedValues);
        protected static readonly PropertyChangedEventArgs _ValueChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.Value);
        private static readonly PropertyChangedEventArgs _PropertyNameChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.PropertyName);
        private static readonly PropertyChangedEventArgs _IsMandatoryChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.IsMandatory);
        private static readonly PropertyChangedEventArgs _IsReadOnlyChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.IsReadOnly);
        private static readonly PropertyChangedEventArgs _IsEnabledChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.IsEnabled);
        private static readonly PropertyChangedEventArgs _ConstraintsChangedArgs =
            ObservableObject.CreateArgs<DictationProperty>(o => o.Constraints);

        #endregion Private fields


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DictationProperty"/> class.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="dataType">The data type of the property.</param>
        public DictationProperty(string propertyId, IPropertyDataType dataType)
        {
            Trace.LogEnter("DictationProperty", "DictationProperty", "{0}", propertyId);
            m_propertyId = propertyId;
            // Starts as an empty sequence so bindings never see null before a list is set.
            _PreDefinedValues = Enumerable.Empty<string>();
            _dataType = dataType;
        }
        #endregion Constructors

        #region Proteceted Methods

        /// <summary>
        /// Has Error on property with mandatory flag as true.
        /// </summary>
        /// <returns>error </returns>
        protected bool HasMandatoryError()
        {
            Trace.LogEnter("DictationProperty", "HasMandatoryError");
            // A null value counts as not entered. Equals compares types too, so a boxed int 0
            // never equals a boxed 0.0d.
            return IsMandatory && (Value == null || Value.Equals(_dataType.DefaultValue));
        }

        /// <summary>
        /// Validate the Value with different constraints in the Value object, and updates the
        /// any errors occured during validation.
        /// </summary>
        protected virtual void ValidateValue()
        {
            Trace.LogEnter("DictationProperty", "ValidateValue");
            // Reset first so every early return leaves it false.
            _ValueCleared = false;

            if (HasMandatoryError())
            {
                SetError(_ValueChangedArgs.PropertyName, Resources.ValidationErrorMandatory);
                // The mandatory error wins, and constraints are not checked while it stands.
                return;
            }
            // Null or empty Constraints means only the mandatory check applies.
            if (Constraints != null && Constraints.Count > 0)
            {
                // Validate the value against each constraint
                foreach (ValidationConstraint constraint in Constraints)
                {
                    // Constraints are checked against the virtual Value getter, so the enum
                    // subclasses, which never store _Value, are checked against their selection.
                    ValidationResult result = _dataType.Validate(Value, constraint);

                    //set error on each property type
                    if (!result.IsValid)
                    {
                        SetError(_ValueChangedArgs.PropertyName, result.ErrorMessage);
                        // Stops at the first failing constraint, so the order of the list decides
                        // which message is shown.
                        return;
                    }
                }
            }
            _ValueCleared = true;
            ClearError(_ValueChangedArgs.PropertyName);
        }
        #endregion Proteceted Methods

        #region Public Properties

        /// <summary>
        /// Gets or sets the list of pre defined values to show in combo box or suggestion in edit control.
        /// accepts all kind of types.
        /// </summary>
        /// <value>The pre defined values.</value>
        public IEnumerable PreDefinedValues
        {
            get
            {
                return _PreDefinedValues;
            }
            set
            {
                if (_PreDefinedValues != value)
                {
                    _PreDefinedValues = value;
                    RaisePropertyChanged(_PreDefinedValuesChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets an <see cref="IPropertyDataType"/> instance which contains the property min- valid- and max-value range.
        /// </summary>
        /// <value>The <see cref="IPropertyDataType"/> instance.</value>
        public IPropertyDataType PropertyDataType
        {
            get
            {
                return _dataType;
            }
        }


        /// <summary>
        /// Gets the property id.
        /// </summary>
        /// <value>The property id.</value>
        public string PropertyId
        {
            get
            {
                return m_propertyId;
            }
        }

        /// <summary>                
        /// Gets or sets the name of the member.
        /// </summary>
        /// <value>The name of the member.</value>
        public string PropertyName
        {
            get
            {
                return _PropertyName;
            }
            set
            {
                if (_PropertyName != value)
                {
                    _PropertyName = value;
                    RaisePropertyChanged(_PropertyNameChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value type of the property.
        /// </summary>
        /// <value>The type of the value.</value>
        public virtual object Value
        {
            get
            {
                return _Value;
            }
            set
            {
                // This is a reference comparison on object. Separately boxed equal numbers differ,
                // so setting 5 again still validates and notifies. Only the same reference, or
                // null to null, is skipped.
                if (_Value != value)
                {
                    // For these type names null becomes the type's empty value, so Value is never
                    // null for them. Other types keep null.
                    if (_dataType.Type == "INTEGER")
                    {
                        if (value == null)
                            value = 0;
                    }
                    else if (_dataType.Type == "FLOAT")
                    {
                        if (value == null)
                            value = 0.0d;
                    }
                    else if (_dataType.Type == "DATE" || _dataType.Type == "DATETIME")
                    {
                        // DateTime is a struct. That is why we have to check whether is is NULL as it cannot be NULL
                        if (value == null)
                            value = DateTime.MinValue;

                        //Checking TILL 9998-12-31:
                        var val = (DateTime)value;
                        // value must be a DateTime here, or the cast above throws. Example:
                        // 1600-05-01 becomes 1753-01-01. 9998-12-31 10:00 becomes 9998-12-31
                        // 00:00, because the upper bound is midnight.
                        if (val < MinValidDate && val != DateTime.MinValue)
                        {
                            value = MinValidDate;
                        }
                        else if (val > MaxValidDate && val != DateTime.MaxValue)
                        {
                            value = MaxValidDate;
                        }
                    }
                    // The value is stored after normalizing and validated before the change is
                    // raised, so listeners see the updated errors.
                    _Value = value;
                    ValidateValue();
                    RaisePropertyChanged(_ValueChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value whether the property control is in Read-Only mode.
        /// </summary>
        /// <value>The is ReadOnly.</value>
        public bool IsReadOnly
        {
            get
            {
                return _IsReadOnly;
            }
            set
            {
                if (_IsReadOnly != value)
                {
                    _IsReadOnly = value;
                    RaisePropertyChanged(_IsReadOnlyChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value whether the property control values is mandatory or not.
        /// </summary>
        /// <value>The is mandatory.</value>
        public bool IsMandatory
        {
            get
            {
                return _IsMandatory;
            }
            set
            {
                if (_IsMandatory != value)
                {
                    _IsMandatory = value;
                    // Skipped while no value is set, so a property marked mandatory before its
                    // value arrives shows no error until Value is assigned.
                    if (_Value != null)
                    {
                        ValidateValue();
                    }
                    RaisePropertyChanged(_IsMandatoryChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value whether the control is enabled or not.
        /// </summary>
        /// <value>The property value.</value>
        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }
            set
            {
                if (_IsEnabled != value)
                {
                    _IsEnabled = value;
                    RaisePropertyChanged(_IsEnabledChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the validation constraints for a property value.
        /// </summary>
        /// <value>The validation constraints.</value>
        public List<ValidationConstraint> Constraints
        {
            get
            {
                return _Constraints;
            }
            set
            {
                if (_Constraints != value)
                {
                    _Constraints = value;
                    if (_Value != null)
                    {
                        // Same guard as IsMandatory: new constraints are applied only to an
                        // existing value.
                        ValidateValue();    //to validate during newly added constraints
                    }
                    RaisePropertyChanged(_ConstraintsChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is an editable list.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is an editable list; otherwise, <c>false</c>.
        /// </value>
        public bool IsEditableList { get; set; }

        #endregion Public Properties
    }
}
