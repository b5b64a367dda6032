namespace SpExec.Property.Interface
{
    /// <summary>
    /// Kinds of rules a property value can be held to.
    /// </summary>
    public enum ValidationConstraintType
    {
        /// <summary>The text of the value has at least this many characters.</summary>
        MinLength,
        /// <summary>The text of the value has at most this many characters.</summary>
        MaxLength,
        /// <summary>The value is not below this bound (number or date).</summary>
        MinValue,
        /// <summary>The value is not above this bound (number or date).</summary>
        MaxValue,
        /// <summary>The text of the value matches this regular expression.</summary>
        RegularExpression
    }

    /// <summary>
    /// One rule a property value is held to, e.g. MaxLength 20.
    /// </summary>
    public class ValidationConstraint
    {
        /// <summary>
        /// Creates the rule.
        /// </summary>
        /// <param name="constraintType">Kind of rule.</param>
        /// <param name="constraintValue">Bound, length or pattern of the rule.</param>
        public ValidationConstraint(ValidationConstraintType constraintType, object constraintValue)
        {
            ConstraintType = constraintType;
            ConstraintValue = constraintValue;
        }

        /// <summary>Kind of rule.</summary>
        public ValidationConstraintType ConstraintType { get; private set; }

        /// <summary>Bound, length or pattern of the rule.</summary>
        public object ConstraintValue { get; private set; }
    }
}
