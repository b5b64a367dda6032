using System.ComponentModel;

namespace SpExec.Property.DataTypes
{
    /// <summary>
    /// One choice of an enumeration property: the text shown, the value stored, and whether it is
    /// chosen (multi-choice properties).
    /// </summary>
    public class SelectableEnumValuePair : INotifyPropertyChanged
    {
        private bool _isSelected;

        /// <summary>
        /// Creates the choice.
        /// </summary>
        /// <param name="displayValue">Text shown for the choice.</param>
        /// <param name="value">Value stored for the choice.</param>
        public SelectableEnumValuePair(string displayValue, object value)
        {
            DisplayValue = displayValue;
            Value = value;
        }

        /// <summary>Raised when <see cref="IsSelected"/> changes.</summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>Text shown for the choice.</summary>
        public string DisplayValue { get; private set; }

        /// <summary>Value stored for the choice.</summary>
        public object Value { get; private set; }

        /// <summary>Whether the choice is chosen.</summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                if (_isSelected != value)
                {
                    _isSelected = value;
                    PropertyChangedEventHandler handler = PropertyChanged;
                    if (handler != null)
                    {
                        handler(this, new PropertyChangedEventArgs("IsSelected"));
                    }
                }
            }
        }

        /// <summary>The text shown for the choice.</summary>
        public override string ToString()
        {
            return DisplayValue;
        }
    }
}
