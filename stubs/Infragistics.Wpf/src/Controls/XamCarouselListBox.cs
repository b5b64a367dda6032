// Stand-in for the Infragistics WPF carousel list box: a Selector whose items are laid out by a
// XamCarouselPanel; a click on a card selects it.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// A list that shows its items as cards in a carousel and selects one of them.
    /// </summary>
    public class XamCarouselListBox : Selector
    {
        static XamCarouselListBox()
        {
            // No theme style: the template and the items panel are the defaults of the metadata.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(XamCarouselListBox), new FrameworkPropertyMetadata(typeof(XamCarouselListBox)));
            var border = new FrameworkElementFactory(typeof(Border));
            border.SetValue(Border.BackgroundProperty, new TemplateBindingExtension(BackgroundProperty));
            border.SetValue(Border.BorderBrushProperty, new TemplateBindingExtension(BorderBrushProperty));
            border.SetValue(Border.BorderThicknessProperty, new TemplateBindingExtension(BorderThicknessProperty));
            border.SetValue(Border.PaddingProperty, new TemplateBindingExtension(PaddingProperty));
            border.AppendChild(new FrameworkElementFactory(typeof(ItemsPresenter)));
            TemplateProperty.OverrideMetadata(typeof(XamCarouselListBox),
                new FrameworkPropertyMetadata(new ControlTemplate(typeof(XamCarouselListBox)) { VisualTree = border }));
            ItemsPanelProperty.OverrideMetadata(typeof(XamCarouselListBox),
                new FrameworkPropertyMetadata(new ItemsPanelTemplate(new FrameworkElementFactory(typeof(XamCarouselPanel)))));
        }

        /// <summary>
        /// Creates the list with the default view settings.
        /// </summary>
        public XamCarouselListBox()
        {
            ViewSettings = new CarouselViewSettings();
        }

        /// <summary>
        /// How the cards are shown.
        /// </summary>
        public CarouselViewSettings ViewSettings { get; set; }

        /// <summary>
        /// The scrolling of the carousel panel; null until the panel exists.
        /// </summary>
        public IScrollInfo ScrollInfo { get; internal set; }

        /// <summary>
        /// Scrolls the new selection into view when the view settings ask for it.
        /// </summary>
        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            var panel = ScrollInfo as XamCarouselPanel;
            if (ViewSettings.ShouldScrollItemsIntoInitialPosition && panel != null && SelectedIndex >= 0)
            {
                panel.ScrollIntoView(SelectedIndex);
            }
        }

        /// <summary>
        /// Wraps each item in a card container.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new CarouselListBoxItem();
        }

        /// <summary>
        /// True for an item that is a card container already.
        /// </summary>
        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is CarouselListBoxItem;
        }
    }

    /// <summary>
    /// The container of one card; a left click selects its item.
    /// </summary>
    public class CarouselListBoxItem : ContentControl
    {
        /// <summary>
        /// Selects this card's item in its list.
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var owner = ItemsControl.ItemsControlFromItemContainer(this) as Selector;
            if (owner != null)
            {
                owner.SelectedItem = owner.ItemContainerGenerator.ItemFromContainer(this);
            }
        }
    }
}
