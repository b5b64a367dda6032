using System.Collections.Generic;
using System.Linq;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;

namespace SpExec.Common.Utility
{
    /// <summary>
    /// Storage form of property values.
    /// </summary>
    public class PropertyValueFormatter : IPropertyValueFormatter
    {
        /// <summary>
        /// The values of the selected pairs in their order, joined by ',' (e.g. "1,3,5"); empty
        /// when nothing is selected.
        /// </summary>
        public virtual string FormatMultiEnumToStorageString(IEnumerable<SelectableEnumValuePair> valueRange)
        {
            if (valueRange == null)
            {
                return string.Empty;
            }
            return string.Join(MultiEnumPropertyDataType.SEPARATOR.ToString(),
                valueRange.Where(p => p.IsSelected).Select(p => p.Value == null ? string.Empty : p.Value.ToString()));
        }
    }
}
