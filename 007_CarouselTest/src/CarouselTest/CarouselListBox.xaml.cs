/*
 * Shows dictation view models as a carousel and keeps the selected card at a chosen slot. A
 * selection change or a new SelectionPosition calls ScrollIntoPosition, which sets the scroll
 * offset to the selected index minus the slot. The mouse wheel is handed to the shared carousel
 * view model instead of scrolling the list. The carousel panel is found by walking the visual
 * tree: once after loading, to give it focus, and again by ForceScrollIntoPosition, to step it
 * card by card.
 */
using Zentevik.GALNENIA.SpeechExec;
using Infragistics.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using SpExec.Controls.Wpf.Carousel.ViewModels;
using System.Windows.Media;
using System.Windows.Controls;
using System.Linq;

namespace CarouselTest
{
    public partial class CarouselListBox
    {
        /// <summary>
        /// The default of -1 makes ScrollIntoPosition do nothing until a slot of 0 or more is set,
        /// and each change runs ScrollIntoPosition again.
        /// </summary>
        public static readonly DependencyProperty SelectionPositionProperty =
            DependencyProperty.Register("SelectionPosition", typeof(int), typeof(CarouselListBox),
            new UIPropertyMetadata(-1, OnSelectionPositionPropertyChanged));

        public CarouselListBox()
        {
            Trace.LogEnter("CarouselListBox", "CarouselListBox");
            InitializeComponent();
            this.ViewSettings.ShouldScrollItemsIntoInitialPosition = false;
            // The panel is part of the template's visual tree, which is not built yet inside the
            // constructor, so focusing it waits for Loaded.
            Loaded += CarouselListBox_Loaded;
        }

        void CarouselListBox_Loaded(object sender, RoutedEventArgs e)
        {
            Trace.LogEnter("CarouselListBox", "CarouselListBox_Loaded");

            var carouselPanel = GetCarouselPanel(this);
            if (carouselPanel != null)
            {
                carouselPanel.FocusVisualStyle = null;
                carouselPanel.Focus();
            }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            Trace.LogEnter("CarouselListBox", "OnPreviewMouseWheel");
            // Marking the event handled stops the list's own wheel scrolling. A negative Delta
            // passes true.
            e.Handled = true;

            CarouselVM.I.SelectNextDictation(e.Delta < 0);
        }

        protected override void OnSelectionChanged(System.Windows.Controls.SelectionChangedEventArgs args)
        {
            Trace.LogEnter("CarouselListBox", "OnSelectionChanged");

            // A dummy card is not left selected. Selection moves to the item equal to
            // DictationVM.SelectedItem, or to null if none matches, and this change skips both the
            // base handler and the scrolling.
            if (SelectedItem is DummyCarouselCardVM)
            {
                SelectedItem = Items.OfType<DictationVM>().Where(selD => selD == DictationVM.SelectedItem).FirstOrDefault();
                return;
            }
            else
            {
                base.OnSelectionChanged(args);
                ScrollIntoPosition();
            }
        }
        
        private void ScrollIntoPosition()
        {   
            Trace.LogEnter("CarouselListBox", "ScrollIntoPosition");
            if (SelectionPosition >= 0 && this.ScrollInfo != null)
            {
                // Example: SelectedIndex 7 and SelectionPosition 2 give an offset of 7 - 2 = 5.
                ScrollInfo.SetVerticalOffset(SelectedIndex - SelectionPosition);
            }
        }

        public void ForceScrollIntoPosition(bool left, int amount)
        {
            Trace.LogEnter("CarouselListBox", "ForceScrollIntoPosition", "{0}, {1}", left, amount);
            var carouselPanel = GetCarouselPanel(this);

            XamCarouselPanelCommand command;
            // If amount is 0 or less, or no panel was found, no command runs.
            if (left)
                command = XamCarouselPanelCommands.NavigateToPreviousItem;
            else
                command = XamCarouselPanelCommands.NavigateToNextItem;

            // amount is a relative step: the panel moves that many cards to the left or right.
            for (int i = 0; carouselPanel != null && i < amount; i++)
                command.Execute(null, carouselPanel);
        }

        public int SelectionPosition
        {
            get { return (int)GetValue(SelectionPositionProperty); }
            set { SetValue(SelectionPositionProperty, value); }
        }

        private static void OnSelectionPositionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Trace.LogEnter("CarouselListBox", "OnSelectionPositionPropertyChanged");
            ((CarouselListBox)d).ScrollIntoPosition();
        }

        private XamCarouselPanel GetCarouselPanel(Visual visual)
        {
            Trace.LogEnter("CarouselListBox", "GetCarouselPanel");

            // This is a depth-first search that returns the first match, or null. A
            // XamCarouselPanel counts only when its parent is an ItemsPresenter, so any other
            // panel is searched through rather than returned.
            XamCarouselPanel cp = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(visual); ++i)
            {
                var child = VisualTreeHelper.GetChild(visual, i) as Visual;
                if (child != null)
                {
                    if (child is XamCarouselPanel && visual is ItemsPresenter)
                    {
                        cp = (XamCarouselPanel)child;
                    }
                    else
                        cp = GetCarouselPanel(child);

                    if (cp != null)
                        break;
                }
            }
            return cp;
        }
    }
}
