using System;
using System.ComponentModel;

namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>
    /// The editor of one setting value in the grid: the value, its default and original value,
    /// their display texts and the check of the value.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    internal interface ICellEditor<T> : INotifyPropertyChanged
    {
        /// <summary>The resource prefix of the setting ("OS", "PDR").</summary>
        string PrefixText { get; }

        /// <summary>The setting's name in the resources.</summary>
        string PropertyName { get; }

        /// <summary>The edited value.</summary>
        T Value { get; set; }

        /// <summary>The value a reset falls back to when there is no original value.</summary>
        T DefaultValue { get; set; }

        /// <summary>The value read from the repository.</summary>
        T OriginalValue { get; set; }

        /// <summary>True once an original value was set.</summary>
        bool HasOriginalValue { get; }

        /// <summary>The text of the default value.</summary>
        string DefaultValueDisplayText { get; }

        /// <summary>The text of the original value, or null without one.</summary>
        string OriginalValueDisplayText { get; }

        /// <summary>The text the grid shows for a value.</summary>
        string GetDisplayText(T value);

        /// <summary>Sets the value back to the original value, or else to the default.</summary>
        void ResetToDefault();

        /// <summary>Sets the name the value is checked under.</summary>
        ICellEditor<T> WithSDKPropertyName(string validationPropertyName);

        /// <summary>Checks the value and returns the result id ("OK", or an Editor_Error_ suffix).</summary>
        string Validate();

        /// <summary>Raised with the result id and error details when a later check finishes.</summary>
        event Action<string, string> ValidationChanged;
    }
}
