using System.ComponentModel;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Common.Utility;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;

namespace SpExec.Property.UI.ViewModels
{
    /// <summary>
    /// Represents a multi-enum dictation property data. 
    /// </summary>
    public class MultiEnumDictationProperty : DictationProperty
    {
        // ',' is a special character for multiple enum values, current value is separated by this char
        public const char MULTI_ENUM_SEPARATOR_CHAR = ',';

        /// <summary>
        /// Selected values text to be displayed be the view like - 1, 2, 3.
        /// </summary>
        private string _ValueText;
        private MultiEnumPropertyDataType _enumDataType;
        private IPropertyValueFormatter _formatter;
        private bool _updatingSelection;

        private static readonly PropertyChangedEventArgs _ValueTextChangedArgs =
            ObservableObject.CreateArgs<MultiEnumDictationProperty>(o => o.ValueText);

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="MultiEnumDictationProperty"/> class.
        /// </summary>
        /// <param name="propertyId">The property id.</param>
        /// <param name="valuePairs">The pair values the multi-choice UI control will display.</param>
        /// <param name="formatter">Builds the storage string from the selected pairs.</param>
        public MultiEnumDictationProperty(string propertyId, SelectableEnumValuePair[] valuePairs, IPropertyValueFormatter formatter)
            : base(propertyId, new MultiEnumPropertyDataType(valuePairs))
        {
            Trace.LogEnter("MultiEnumDictationProperty", "MultiEnumDictationProperty", "{0}", propertyId);
            _enumDataType = (MultiEnumPropertyDataType)_dataType;
            _formatter = formatter;
            // A pair ticked in the view changes the value just like setting the storage string.
            foreach (SelectableEnumValuePair pair in _enumDataType.ValueRange)
            {
                pair.PropertyChanged += (sender, args) =>
                {
                    if (!_updatingSelection)
                    {
                        UpdateValueText();
                        ValidateValue();
                        RaisePropertyChanged(_ValueChangedArgs);
                    }
                };
            }
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Validate the multi enum based on configured mandatory or not.
        /// </summary>
        protected override void ValidateValue()
        {
            Trace.LogEnter("MultiEnumDictationProperty", "ValidateValue");
            base.ValidateValue();

            if (_ValueCleared)
            {
                ClearError(_ValueTextChangedArgs.PropertyName);
            }

            // here add the error to the Value so we can see in View if validation passes it removes error
            if (HasError[_ValueChangedArgs.PropertyName] && !HasError[_ValueTextChangedArgs.PropertyName])
            {
                Errors.Add(_ValueTextChangedArgs.PropertyName, Errors[_ValueChangedArgs.PropertyName]);
            }

            RaisePropertyChanged(_ValueTextChangedArgs);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Select all enum Items during init based on the storage value
        /// </summary>
        /// <param name="storageValue">the value to get selected items</param>
        private void UpdateSelection(string storageValue)
        {
            Trace.LogEnter("MultiEnumDictationProperty", "UpdateSelection", "{0}", storageValue);
            string[] values = new string[0];
            // Null, empty or blank input leaves values empty, which deselects every item.
            if (!string.IsNullOrEmpty(storageValue) && !string.IsNullOrEmpty(storageValue.Trim()))
            {
                // Example: " 1, 3,,5 " gives "1", "3" and "5". Empty pieces are dropped and each
                // piece is trimmed.
                values = storageValue.Trim().Split(new[] { MULTI_ENUM_SEPARATOR_CHAR },
                    System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = values[i].Trim();
                }
            }

            _updatingSelection = true;
            foreach (var p in _enumDataType.ValueRange)
            {
                // Every item is rewritten. Stored values not found in ValueRange select nothing,
                // and repeated values have no further effect.
                p.IsSelected = values.Contains(p.Value.ToString());
            }
            _updatingSelection = false;
            UpdateValueText();
        }

        /// <summary>
        /// Shows the selected items' texts, comma separated, e.g. "Red, Blue".
        /// </summary>
        private void UpdateValueText()
        {
            ValueText = string.Join(MULTI_ENUM_SEPARATOR_CHAR + " ",
                _enumDataType.ValueRange.Where(p => p.IsSelected).Select(p => p.DisplayValue));
        }

        #endregion

        #region public properties

        /// <summary>
        /// Gets or sets the selected values in storage format.
        /// </summary>
        public override object Value
        {
            get
            {
                // Built from the IsSelected flags of ValueRange on each read. The setter does not
                // keep the string it was given.
                return _formatter.FormatMultiEnumToStorageString(_enumDataType.ValueRange);
            }
            set
            {
                // value must not be null, since ToString is called on it.
                UpdateSelection(value.ToString());
                ValidateValue();
                RaisePropertyChanged(_ValueChangedArgs);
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

        #endregion
    }
}
