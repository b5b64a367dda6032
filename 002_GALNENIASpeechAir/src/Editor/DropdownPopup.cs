using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace GALNENIA.SpeechAir.Editor
{
    /// <summary>
    /// A popup below its <see cref="DropdownButton"/>: it opens while the button is checked and
    /// unchecks it when it closes. Without a placement target it takes the nearest DropdownButton
    /// before it in the same panel.
    /// </summary>
    public class DropdownPopup : Popup
    {
        /// <summary>
        /// Creates the popup; it closes on a click outside.
        /// </summary>
        public DropdownPopup()
        {
            this.StaysOpen = false;
            this.Placement = PlacementMode.Bottom;
            this.Loaded += DropdownPopup_Loaded;
        }

        private void DropdownPopup_Loaded(object sender, RoutedEventArgs e)
        {
            var button = this.PlacementTarget as DropdownButton ?? this.FindButtonBefore();
            if (button == null || BindingOperations.IsDataBound(this, IsOpenProperty))
            {
                return;
            }
            this.PlacementTarget = button;
            this.SetBinding(IsOpenProperty, new Binding("IsChecked")
            {
                Source = button,
                Mode = BindingMode.TwoWay
            });
        }

        private DropdownButton FindButtonBefore()
        {
            var panel = this.Parent as Panel;
            if (panel == null)
            {
                return null;
            }
            for (int i = panel.Children.IndexOf(this) - 1; i >= 0; i--)
            {
                var button = panel.Children[i] as DropdownButton;
                if (button != null)
                {
                    return button;
                }
            }
            return null;
        }
    }
}
