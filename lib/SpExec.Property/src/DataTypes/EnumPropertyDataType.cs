using System.Linq;
using SpExec.Common.Resources.Properties;
using SpExec.Property.Interface;

namespace SpExec.Property.DataTypes
{
    /// <summary>
    /// Data type of a single-choice property: the value is the value of one of its pairs.
    /// </summary>
    public class EnumPropertyDataType : PropertyDataType
    {
        /// <summary>Type name of single-choice properties.</summary>
        public const string ENUM = "ENUM";

        /// <summary>
        /// Creates the data type with its choices.
        /// </summary>
        /// <param name="valueRange">The choices, in display order.</param>
        public EnumPropertyDataType(SelectableEnumValuePair[] valueRange)
            : this(ENUM, valueRange)
        {
        }

        /// <summary>
        /// Creates a data type of the given name with its choices.
        /// </summary>
        protected EnumPropertyDataType(string type, SelectableEnumValuePair[] valueRange)
            : base(type)
        {
            ValueRange = valueRange ?? new SelectableEnumValuePair[0];
        }

        /// <summary>The choices, in display order.</summary>
        public SelectableEnumValuePair[] ValueRange { get; private set; }

        /// <summary>
        /// 0: the value of a single-choice property with nothing chosen.
        /// </summary>
        public override object DefaultValue
        {
            get { return 0; }
        }

        /// <summary>
        /// A value other than the empty one must belong to a choice; then the constraint is checked
        /// on it like on any value.
        /// </summary>
        public override ValidationResult Validate(object value, ValidationConstraint constraint)
        {
            if (value != null && !value.Equals(DefaultValue) && !IsInRange(value.ToString()))
            {
                return Check(false, Resources.ValidationErrorUnknownEnumValue, value);
            }
            return ValidateConstraint(value, constraint);
        }

        /// <summary>
        /// Whether one of the choices has this value (compared as text).
        /// </summary>
        protected bool IsInRange(string value)
        {
            return ValueRange.Any(p => p.Value != null && p.Value.ToString() == value);
        }
    }
}
