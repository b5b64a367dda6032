using System.Collections.Generic;
using SpExec.Property.DataTypes;

namespace SpExec.Property.Interface
{
    /// <summary>
    /// Turns property values into the form they are stored in.
    /// </summary>
    public interface IPropertyValueFormatter
    {
        /// <summary>
        /// Storage string of a multi-choice value: the values of the selected pairs, comma separated.
        /// </summary>
        /// <param name="valueRange">All pairs of the property, selected or not.</param>
        string FormatMultiEnumToStorageString(IEnumerable<SelectableEnumValuePair> valueRange);
    }
}
