namespace SpExec.Property.UI.UserProperty
{
    /// <summary>
    /// Rules a user property's text can be held to.
    /// </summary>
    public enum UserPropertyValidationKey
    {
        /// <summary>An e-mail address (name@domain.tld).</summary>
        Email,
        /// <summary>The same text as the constraint value (e.g. a repeated e-mail address).</summary>
        EqualsValue,
        /// <summary>At least as many characters as the constraint value; an empty text passes.</summary>
        MinLength,
        /// <summary>A person's name (letters, spaces, ' - .); the constraint value true makes it mandatory.</summary>
        Name,
        /// <summary>A telephone number that is not empty.</summary>
        PhoneNonZeroLength
    }
}
