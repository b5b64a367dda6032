/*
 * Declares an items control for dictation properties that takes its look from a theme style keyed
 * to its own type.
 */
using System.Windows;
using System.Windows.Controls;


namespace SpExec.Property.UI {
    /// <summary>
    /// Items control that displays dictation properties.
    /// </summary>
    public class DictationPropertyControl : ItemsControl
    {
        static DictationPropertyControl()
        {
            // Without this override, WPF would look up ItemsControl's default style, so a theme
            // style targeting this type would be ignored.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(DictationPropertyControl),
                new FrameworkPropertyMetadata(typeof(DictationPropertyControl)));
        }

    }
}
