using System.Windows.Controls.Primitives;

namespace GALNENIA.SpeechAir.Editor
{
    /// <summary>
    /// The toggle button that opens a <see cref="DropdownPopup"/>; it shows a down arrow unless it is
    /// given other content.
    /// </summary>
    public class DropdownButton : ToggleButton
    {
        /// <summary>
        /// Creates the button with the arrow.
        /// </summary>
        public DropdownButton()
        {
            this.Content = "\u25BE";
            this.Padding = new System.Windows.Thickness(4, 0, 4, 0);
        }
    }
}
