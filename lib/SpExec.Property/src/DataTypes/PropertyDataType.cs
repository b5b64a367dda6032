using System;
using System.Globalization;
using System.Text.RegularExpressions;
using SpExec.Common.Resources.Properties;
using SpExec.Property.Interface;

namespace SpExec.Property.DataTypes
{
    /// <summary>
    /// Data type of a plain dictation property (text, number or date) with its empty value and
    /// its constraint checks.
    /// </summary>
    public class PropertyDataType : IPropertyDataType
    {
        /// <summary>Type name of text properties.</summary>
        public const string STRING = "STRING";
        /// <summary>Type name of whole-number properties.</summary>
        public const string INTEGER = "INTEGER";
        /// <summary>Type name of decimal-number properties.</summary>
        public const string FLOAT = "FLOAT";
        /// <summary>Type name of date properties.</summary>
        public const string DATE = "DATE";
        /// <summary>Type name of date-and-time properties.</summary>
        public const string DATETIME = "DATETIME";

        /// <summary>
        /// Creates the data type.
        /// </summary>
        /// <param name="type">One of the type names of this class.</param>
        public PropertyDataType(string type)
        {
            Type = type;
        }

        /// <summary>The type name.</summary>
        public string Type { get; private set; }

        /// <summary>
        /// The empty value: 0 for INTEGER, 0.0 for FLOAT, DateTime.MinValue for DATE and DATETIME,
        /// the empty string otherwise.
        /// </summary>
        public virtual object DefaultValue
        {
            get
            {
                switch (Type)
                {
                    case INTEGER:
                        return 0;
                    case FLOAT:
                        return 0.0d;
                    case DATE:
                    case DATETIME:
                        return DateTime.MinValue;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Checks the value against the constraint. Lengths and patterns apply to the text of the
        /// value; bounds compare numbers as numbers, dates as dates and anything else as text.
        /// </summary>
        public virtual ValidationResult Validate(object value, ValidationConstraint constraint)
        {
            return ValidateConstraint(value, constraint);
        }

        /// <summary>
        /// The constraint check itself, shared by all data types.
        /// </summary>
        protected ValidationResult ValidateConstraint(object value, ValidationConstraint constraint)
        {
            if (constraint == null)
            {
                return ValidationResult.Valid;
            }
            string text = Convert.ToString(value, CultureInfo.CurrentCulture) ?? string.Empty;
            object bound = constraint.ConstraintValue;
            switch (constraint.ConstraintType)
            {
                case ValidationConstraintType.MinLength:
                    return Check(text.Length >= Convert.ToInt32(bound, CultureInfo.InvariantCulture), Resources.ValidationErrorMinLength, bound);
                case ValidationConstraintType.MaxLength:
                    return Check(text.Length <= Convert.ToInt32(bound, CultureInfo.InvariantCulture), Resources.ValidationErrorMaxLength, bound);
                case ValidationConstraintType.MinValue:
                    return Check(value == null || Compare(value, bound) >= 0, Resources.ValidationErrorMinValue, bound);
                case ValidationConstraintType.MaxValue:
                    return Check(value == null || Compare(value, bound) <= 0, Resources.ValidationErrorMaxValue, bound);
                case ValidationConstraintType.RegularExpression:
                    return Check(Regex.IsMatch(text, Convert.ToString(bound, CultureInfo.InvariantCulture)), Resources.ValidationErrorPattern, bound);
                default:
                    return ValidationResult.Valid;
            }
        }

        /// <summary>
        /// The result for a check: valid, or the message filled with the constraint value.
        /// </summary>
        protected static ValidationResult Check(bool passed, string messageFormat, object bound)
        {
            return passed
                ? ValidationResult.Valid
                : new ValidationResult(false, string.Format(CultureInfo.CurrentCulture, messageFormat, bound));
        }

        private static int Compare(object value, object bound)
        {
            if (value is DateTime)
            {
                return ((DateTime)value).CompareTo(Convert.ToDateTime(bound, CultureInfo.InvariantCulture));
            }
            if (value is string || !(value is IConvertible))
            {
                return string.CompareOrdinal(value.ToString(), Convert.ToString(bound, CultureInfo.InvariantCulture));
            }
            return Convert.ToDouble(value, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(bound, CultureInfo.InvariantCulture));
        }
    }
}
