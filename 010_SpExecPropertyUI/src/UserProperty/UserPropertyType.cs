namespace SpExec.Property.UI.UserProperty
{
    /// <summary>
    /// Editor of a user property.
    /// </summary>
    public enum UserPropertyType
    {
        /// <summary>Free text.</summary>
        TextBox,
        /// <summary>One choice of a list (<see cref="SpExec.Property.Interface.UserProperty.EnumValue"/>).</summary>
        Enumeration
    }
}
