namespace SpExec.Property.Interface
{
    /// <summary>
    /// Outcome of checking a property value against one constraint.
    /// </summary>
    public class ValidationResult
    {
        /// <summary>The result of a value that passes.</summary>
        public static readonly ValidationResult Valid = new ValidationResult(true, string.Empty);

        /// <summary>
        /// Creates the result.
        /// </summary>
        /// <param name="isValid">Whether the value passes.</param>
        /// <param name="errorMessage">Message shown to the user when it does not.</param>
        public ValidationResult(bool isValid, string errorMessage)
        {
            IsValid = isValid;
            ErrorMessage = errorMessage;
        }

        /// <summary>Whether the value passes.</summary>
        public bool IsValid { get; private set; }

        /// <summary>Message shown to the user when the value does not pass.</summary>
        public string ErrorMessage { get; private set; }
    }
}
