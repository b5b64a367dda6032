// Stand-in for the Infragistics WPF carousel panel commands: the two navigation commands, handled by
// XamCarouselPanel.
using System.Windows.Input;

namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// A routed command that a XamCarouselPanel handles.
    /// </summary>
    public class XamCarouselPanelCommand : RoutedCommand
    {
        /// <summary>
        /// Creates the command with its name.
        /// </summary>
        public XamCarouselPanelCommand(string name)
            : base(name, typeof(XamCarouselPanel))
        {
        }
    }

    /// <summary>
    /// The commands of a XamCarouselPanel.
    /// </summary>
    public static class XamCarouselPanelCommands
    {
        /// <summary>
        /// Scrolls the carousel one card back.
        /// </summary>
        public static readonly XamCarouselPanelCommand NavigateToPreviousItem = new XamCarouselPanelCommand("NavigateToPreviousItem");

        /// <summary>
        /// Scrolls the carousel one card on.
        /// </summary>
        public static readonly XamCarouselPanelCommand NavigateToNextItem = new XamCarouselPanelCommand("NavigateToNextItem");
    }
}
