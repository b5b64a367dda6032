// Stand-in for the Infragistics WPF carousel view settings: the two settings the carousel stand-in reads.
namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// How a XamCarouselListBox shows its items.
    /// </summary>
    public class CarouselViewSettings
    {
        /// <summary>
        /// Creates the settings with five cards per page and automatic scrolling on.
        /// </summary>
        public CarouselViewSettings()
        {
            ItemsPerPage = 5;
            ShouldScrollItemsIntoInitialPosition = true;
        }

        /// <summary>
        /// Number of cards the panel shows at once.
        /// </summary>
        public int ItemsPerPage { get; set; }

        /// <summary>
        /// When true, the list scrolls a newly selected item into view by itself; when false, the
        /// caller sets the scroll offset.
        /// </summary>
        public bool ShouldScrollItemsIntoInitialPosition { get; set; }
    }
}
