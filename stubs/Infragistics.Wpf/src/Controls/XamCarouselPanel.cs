// Stand-in for the Infragistics WPF carousel panel: lays ItemsPerPage cards out side by side on a
// flat arc, the middle one largest and in front, and scrolls by whole cards through IScrollInfo
// (the vertical offset is the index of the first visible card).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Infragistics.Windows.Controls
{
    /// <summary>
    /// The items panel of a XamCarouselListBox.
    /// </summary>
    public class XamCarouselPanel : Panel, IScrollInfo
    {
        private double _offset;
        private Size _viewport;

        /// <summary>
        /// Creates the panel and binds its navigation commands.
        /// </summary>
        public XamCarouselPanel()
        {
            ClipToBounds = true;
            Focusable = true;
            Background = Brushes.Transparent;
            CommandBindings.Add(new CommandBinding(XamCarouselPanelCommands.NavigateToPreviousItem, (s, e) => LineUp()));
            CommandBindings.Add(new CommandBinding(XamCarouselPanelCommands.NavigateToNextItem, (s, e) => LineDown()));
        }

        /// <summary>
        /// Number of cards shown at once, from the owner's view settings.
        /// </summary>
        public int ItemsPerPage
        {
            get
            {
                var owner = Owner;
                return owner != null ? Math.Max(1, owner.ViewSettings.ItemsPerPage) : 5;
            }
        }

        private XamCarouselListBox Owner
        {
            get { return IsItemsHost ? ItemsControl.GetItemsOwner(this) as XamCarouselListBox : null; }
        }

        /// <summary>
        /// Scrolls as little as needed to show the card at index.
        /// </summary>
        public void ScrollIntoView(int index)
        {
            if (index < _offset)
            {
                SetVerticalOffset(index);
            }
            else if (index > _offset + ItemsPerPage - 1)
            {
                SetVerticalOffset(index - ItemsPerPage + 1);
            }
        }

        /// <summary>
        /// Measures the cards at their natural size; the panel fills the space it gets.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            var owner = Owner;
            if (owner != null && owner.ScrollInfo != this)
            {
                owner.ScrollInfo = this;
            }
            var card = new Size();
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                card.Width = Math.Max(card.Width, child.DesiredSize.Width);
                card.Height = Math.Max(card.Height, child.DesiredSize.Height);
            }
            _viewport = new Size(double.IsInfinity(availableSize.Width) ? card.Width * ItemsPerPage : availableSize.Width,
                double.IsInfinity(availableSize.Height) ? card.Height * 1.2 : availableSize.Height);
            SetVerticalOffset(_offset);
            return _viewport;
        }

        /// <summary>
        /// Places the visible cards in their slots and the others outside the panel.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            int perPage = ItemsPerPage;
            double middle = (perPage - 1) / 2.0;
            double step = finalSize.Width / perPage;
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                UIElement child = InternalChildren[i];
                Size size = child.DesiredSize;
                double slot = i - _offset;
                if (slot < 0 || slot > perPage - 1)
                {
                    child.Arrange(new Rect(new Point(-size.Width - finalSize.Width, 0), size));
                    continue;
                }
                // 0 for the middle slot, 1 for the outermost ones.
                double distance = middle > 0 ? Math.Abs(slot - middle) / middle : 0;
                double scale = 1 - 0.35 * distance;
                child.RenderTransformOrigin = new Point(0.5, 0.5);
                child.RenderTransform = new ScaleTransform(scale, scale);
                SetZIndex(child, (int)(100 - 10 * Math.Abs(slot - middle)));
                var location = new Point(step * (slot + 0.5) - size.Width / 2,
                    (finalSize.Height - size.Height) / 2 - 0.1 * size.Height * distance * distance);
                child.Arrange(new Rect(location, size));
            }
            return finalSize;
        }

        /// <summary>
        /// The panel scrolls along one line of cards only.
        /// </summary>
        public bool CanHorizontallyScroll { get; set; }

        /// <summary>
        /// The panel scrolls along one line of cards only.
        /// </summary>
        public bool CanVerticallyScroll { get; set; }

        /// <summary>
        /// The width of the panel.
        /// </summary>
        public double ExtentWidth { get { return _viewport.Width; } }

        /// <summary>
        /// The number of cards.
        /// </summary>
        public double ExtentHeight { get { return InternalChildren.Count; } }

        /// <summary>
        /// The width of the panel.
        /// </summary>
        public double ViewportWidth { get { return _viewport.Width; } }

        /// <summary>
        /// The number of cards shown at once.
        /// </summary>
        public double ViewportHeight { get { return ItemsPerPage; } }

        /// <summary>
        /// Always 0.
        /// </summary>
        public double HorizontalOffset { get { return 0; } }

        /// <summary>
        /// The index of the first visible card.
        /// </summary>
        public double VerticalOffset { get { return _offset; } }

        /// <summary>
        /// The scroll viewer around the panel, if any.
        /// </summary>
        public ScrollViewer ScrollOwner { get; set; }

        /// <summary>
        /// One card back.
        /// </summary>
        public void LineUp() { SetVerticalOffset(_offset - 1); }

        /// <summary>
        /// One card on.
        /// </summary>
        public void LineDown() { SetVerticalOffset(_offset + 1); }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void LineLeft() { }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void LineRight() { }

        /// <summary>
        /// One page back.
        /// </summary>
        public void PageUp() { SetVerticalOffset(_offset - ItemsPerPage); }

        /// <summary>
        /// One page on.
        /// </summary>
        public void PageDown() { SetVerticalOffset(_offset + ItemsPerPage); }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void PageLeft() { }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void PageRight() { }

        /// <summary>
        /// One card back.
        /// </summary>
        public void MouseWheelUp() { LineUp(); }

        /// <summary>
        /// One card on.
        /// </summary>
        public void MouseWheelDown() { LineDown(); }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void MouseWheelLeft() { }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void MouseWheelRight() { }

        /// <summary>
        /// No horizontal scrolling.
        /// </summary>
        public void SetHorizontalOffset(double offset) { }

        /// <summary>
        /// Makes the card at index offset the first visible one, clamped so the last page stays full.
        /// </summary>
        public void SetVerticalOffset(double offset)
        {
            offset = Math.Max(0, Math.Min(Math.Round(offset), InternalChildren.Count - ItemsPerPage));
            if (offset != _offset)
            {
                _offset = offset;
                InvalidateArrange();
                if (ScrollOwner != null)
                {
                    ScrollOwner.InvalidateScrollInfo();
                }
            }
        }

        /// <summary>
        /// Scrolls the card that holds visual into view.
        /// </summary>
        public Rect MakeVisible(Visual visual, Rect rectangle)
        {
            for (int i = 0; i < InternalChildren.Count; i++)
            {
                if (InternalChildren[i] == visual || InternalChildren[i].IsAncestorOf(visual))
                {
                    ScrollIntoView(i);
                    break;
                }
            }
            return rectangle;
        }
    }
}
