namespace SpExec.Property.UI.UserProperty
{
    /// <summary>
    /// One rule of a user property, with the value the rule needs (length, text to equal, ...).
    /// </summary>
    public class UserPropertyValidationConstraint
    {
        /// <summary>
        /// Creates the rule.
        /// </summary>
        /// <param name="validationKey">The rule.</param>
        /// <param name="validationValue">The value the rule needs, if any.</param>
        public UserPropertyValidationConstraint(UserPropertyValidationKey validationKey, object validationValue = null)
        {
            ValidationKey = validationKey;
            ValidationValue = validationValue;
        }

        /// <summary>The rule.</summary>
        public UserPropertyValidationKey ValidationKey { get; private set; }

        /// <summary>The value the rule needs; can be updated (e.g. the e-mail address to repeat).</summary>
        public object ValidationValue { get; set; }
    }
}
