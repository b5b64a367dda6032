using System;
using System.Linq;
using SpExec.Common.Resources.Properties;
using SpExec.Property.Interface;

namespace SpExec.Property.DataTypes
{
    /// <summary>
    /// Data type of a multi-choice property: the value is the storage string of the chosen
    /// values, comma separated (e.g. "1,3,5").
    /// </summary>
    public class MultiEnumPropertyDataType : EnumPropertyDataType
    {
        /// <summary>Type name of multi-choice properties.</summary>
        public const string MULTIENUM = "MULTIENUM";

        /// <summary>Separator of the values in the storage string.</summary>
        public const char SEPARATOR = ',';

        /// <summary>
        /// Creates the data type with its choices.
        /// </summary>
        /// <param name="valueRange">The choices, in display order.</param>
        public MultiEnumPropertyDataType(SelectableEnumValuePair[] valueRange)
            : base(MULTIENUM, valueRange)
        {
        }

        /// <summary>
        /// The empty storage string: nothing chosen.
        /// </summary>
        public override object DefaultValue
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Every value in the storage string must belong to a choice; then the constraint is checked
        /// on the storage string.
        /// </summary>
        public override ValidationResult Validate(object value, ValidationConstraint constraint)
        {
            string storage = value == null ? string.Empty : value.ToString();
            foreach (string part in storage.Split(new[] { SEPARATOR }, StringSplitOptions.RemoveEmptyEntries).Select(p => p.Trim()))
            {
                if (part.Length > 0 && !IsInRange(part))
                {
                    return Check(false, Resources.ValidationErrorUnknownEnumValue, part);
                }
            }
            return ValidateConstraint(storage, constraint);
        }
    }
}
