using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Common.Utility;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;

namespace SpExec.Property.UI.ViewModels
{
    /// <summary>
    /// ViewModel for <see cref="EnumDictationProperty"/>.
    /// </summary>
    public class EnumDictationProperty : DictationProperty
    {
        /// <summary>
        /// Value field contains enum string
        /// </summary>
        private string _ValueText;
        private EnumPropertyDataType _enumDataType;

        /// <summary>
        /// Selected Item in the ValueRange, Used for Binding selected item.
        /// </summary>
        private SelectableEnumValuePair _EnumValue;

        private static readonly PropertyChangedEventArgs _ValueTextChangedArgs =
            ObservableObject.CreateArgs<EnumDictationProperty>(o => o.ValueText);

        private static readonly PropertyChangedEventArgs _EnumValueChangedArgs =
            ObservableObject.CreateArgs<EnumDictationProperty>(o => o.EnumValue);

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumDictationProperty"/> class.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="valuePairs">The pair values an enum UI control will display.</param>
        public EnumDictationProperty(string propertyId, SelectableEnumValuePair[] valuePairs)
            : base(propertyId, new EnumPropertyDataType(valuePairs))
        {
            Trace.LogEnter("EnumDictationProperty", "EnumDictationProperty", "{0}", propertyId);

            // The base constructor was given an EnumPropertyDataType, so this cast always
            // succeeds. The typed copy gives access to ValueRange.
            _enumDataType = (EnumPropertyDataType)_dataType;
        }

        #endregion Constructor

        #region Protected Methods

        /// <summary>
        /// Validate the Enum based on configured mandatory or not.
        /// </summary>
        protected override void ValidateValue()
        {
            Trace.LogEnter("EnumDictationProperty", "ValidateValue");
            // The base call sets _ValueCleared only when the mandatory check and every constraint
            // pass. HasMandatoryError reads the overridden Value, which is 0 while nothing is
            // selected.
            base.ValidateValue();
            if (_ValueCleared)
            {
                ClearError(_ValueTextChangedArgs.PropertyName);
            }

            // here add the error to the Value so we can see in View if validation passes it removes error
            if (HasError[_ValueChangedArgs.PropertyName])
            {
                // The view binds to ValueText, so the Value error is copied under that name to be
                // shown there.
                SetError(_ValueTextChangedArgs.PropertyName, Errors[_ValueChangedArgs.PropertyName]);
            }

            // Raised even when the text is unchanged, so the binding re-reads the error state.
            RaisePropertyChanged(_ValueTextChangedArgs);
        }

        #endregion Protected Methods

        #region Private Methods

        /// <summary>
        /// Updates the selected enum item by the 
        /// <paramref name="storageValue"/>
        /// </summary>
        /// <param name="storageValue">integer value  which is internal storage value for an enum property.</param>
        private void UpdateSelection(string storageValue)
        {
            Trace.LogEnter("EnumDictationProperty", "UpdateSelection", "{0}", storageValue);
            // Pairs are compared as strings, so a pair with Value 3 matches "3". The loop has no
            // break, so with duplicate matches the last one wins. With no match the previous
            // selection stays.
            foreach (SelectableEnumValuePair pair in _enumDataType.ValueRange)
            {
                if (pair.Value.ToString() == storageValue)
                {
                    EnumValue = pair;
                }
            }
        }

        #endregion Private Methods


        #region Public Properties

        /// <summary>
        /// Gets or sets the value of the selected enum item.
        /// </summary>
        /// <value>The value.</value>
        public override object Value
        {
            get
            {
                // With nothing selected, the value reads as boxed int 0.
                return EnumValue == null ? (object)0 : EnumValue.Value;
            }
            set
            {
                // value must not be null, since ToString is called on it. The selection is updated
                // before validation so the check sees the new pair.
                UpdateSelection(value.ToString());
                ValidateValue();
                RaisePropertyChanged(_ValueChangedArgs);
            }
        }

        /// <summary>
        /// Selected Item in the ValueRange, Used for Binding selected item.
        /// </summary>
        /// <value>The Selected EnumPair object.</value>
        public SelectableEnumValuePair EnumValue
        {
            get
            {
                return _EnumValue;
            }
            set
            {
                // This is a reference comparison, so assigning the same pair raises nothing. This
                // setter does not validate; only the Value setter does.
                if (_EnumValue != value)
                {
                    _EnumValue = value;
                    ValueText = value == null ? null : value.DisplayValue;
                    RaisePropertyChanged(_EnumValueChangedArgs);
                    RaisePropertyChanged(_ValueChangedArgs);
                }
            }
        }

        /// <summary>
        /// Gets or sets the value text.
        /// </summary>
        /// <value>The value text.</value>
        public string ValueText
        {
            get
            {
                return _ValueText;
            }
            private set
            {
                if (_ValueText != value)
                {
                    _ValueText = value;
                    RaisePropertyChanged(_ValueTextChangedArgs);
                }
            }
        }

        #endregion Public Properties
    }
}
