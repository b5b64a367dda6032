namespace SpExec.Property.Interface
{
    /// <summary>
    /// Data type of a dictation property: its type name, its empty value and the rule that checks
    /// a value against one constraint.
    /// </summary>
    public interface IPropertyDataType
    {
        /// <summary>
        /// Type name, e.g. "STRING", "INTEGER", "FLOAT", "DATE", "DATETIME", "ENUM", "MULTIENUM".
        /// </summary>
        string Type { get; }

        /// <summary>
        /// The value that stands for "nothing entered"; a mandatory property holding it is in error.
        /// </summary>
        object DefaultValue { get; }

        /// <summary>
        /// Checks the value against the constraint.
        /// </summary>
        /// <param name="value">The value to check.</param>
        /// <param name="constraint">The constraint; null always passes.</param>
        /// <returns>Whether the value passes and, if not, why.</returns>
        ValidationResult Validate(object value, ValidationConstraint constraint);
    }
}
