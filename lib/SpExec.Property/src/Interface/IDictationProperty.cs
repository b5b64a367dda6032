using System.Collections;
using System.Collections.Generic;

namespace SpExec.Property.Interface
{
    /// <summary>
    /// A custom property of a dictation as the property editors show it.
    /// </summary>
    public interface IDictationProperty
    {
        /// <summary>Identifier of the property.</summary>
        string PropertyId { get; }

        /// <summary>Name shown next to the value.</summary>
        string PropertyName { get; set; }

        /// <summary>The value.</summary>
        object Value { get; set; }

        /// <summary>Data type that checks the value.</summary>
        IPropertyDataType PropertyDataType { get; }

        /// <summary>Values offered for choice or completion.</summary>
        IEnumerable PreDefinedValues { get; set; }

        /// <summary>Whether a value must be entered.</summary>
        bool IsMandatory { get; set; }

        /// <summary>Whether the value can only be read.</summary>
        bool IsReadOnly { get; set; }

        /// <summary>Whether the editor is enabled.</summary>
        bool IsEnabled { get; set; }

        /// <summary>Rules the value is held to.</summary>
        List<ValidationConstraint> Constraints { get; set; }
    }
}
