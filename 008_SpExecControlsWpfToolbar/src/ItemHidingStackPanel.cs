/*
 * A StackPanel that measures its children along the width, in order, until one no longer fits.
 * That child and every child after it get zero size, and their data contexts are published in
 * NonDisplayedItems. Each measure pass builds a new collection and assigns it. Listeners therefore
 * see a property change rather than collection-change events.
 */
using System ;
using System.Collections.ObjectModel ;
using System.Windows ;
using System.Windows.Controls ;

using Zentevik.GALNENIA.SpeechExec ;


namespace SpExec.Controls.Wpf.Toolbar
{
    public class ItemHidingStackPanel : StackPanel 
    {
        public static readonly DependencyProperty NonDisplayedItemsProperty =
          DependencyProperty.Register("NonDisplayedItems",
                                      typeof(ObservableCollection<object>),
                                      typeof(ItemHidingStackPanel),
                                      new UIPropertyMetadata(null)) ;

        public ItemHidingStackPanel()
        {
            Trace.LogEnter( "ItemHidingStackPanel", "ItemHidingStackPanel") ;

            this.NonDisplayedItems = new ObservableCollection<object>() ;
        }

        public ObservableCollection<object> NonDisplayedItems
        {
            get
            {
                return ( ObservableCollection<object> )GetValue( NonDisplayedItemsProperty ) ;
            }
            set
            {
                SetValue( NonDisplayedItemsProperty, value ) ;
            }
        }

        protected override Size MeasureOverride( Size availableSize )
        {
            Trace.LogEnter( "ItemHidingStackPanel", "MeasureOverride") ;

            // Reserves 30 units of width that children may not use. For example, 200 available
            // leaves 170, and anything under 30 leaves 0.
            availableSize.Width = availableSize.Width >= 30 ? availableSize.Width - 30 : 0 ;

            double ourWidth = 0 ;
            double ourHeight = 0 ;
            bool foundCriticalMeasure = false ;

            ObservableCollection<object> nonDisplayedItems_new = new ObservableCollection<object>() ;
            foreach ( FrameworkElement child in InternalChildren )
            {
                if ( foundCriticalMeasure == false )
                {
                    child.Measure( availableSize ) ;

                    // Measure clamps a child's desired size to the space offered, so a child that
                    // overflows reports exactly the remaining width. For example, with 50 left, a
                    // child wanting 80 reports 50 and is hidden. A child exactly 50 wide is hidden
                    // too.
                    if ( child.DesiredSize.Width == availableSize.Width )
                    {
                        foundCriticalMeasure = true ;
                        nonDisplayedItems_new.Add( child.DataContext ) ;
                        // Measuring with an empty size gives the child a zero desired size, so it
                        // takes no space when the panel arranges it.
                        child.Measure( new Size( ) ) ;
                    }
                    else
                    {
                        // Removes the child's width from the remaining space, stopping at 0.
                        availableSize.Width = availableSize.Width >= child.DesiredSize.Width ? availableSize.Width - child.DesiredSize.Width : 0 ;

                        ourWidth += child.DesiredSize.Width ;
                        ourHeight = Math.Max( ourHeight, child.DesiredSize.Height ) ;
                    }
                }
                else
                {
                    // Once one child has been hidden, every later child is hidden as well,
                    // whatever its width.
                    nonDisplayedItems_new.Add( child.DataContext ) ;
                    child.Measure( new Size() ) ;
                }
            }
            NonDisplayedItems = nonDisplayedItems_new ;
            // The width is the sum of the visible children, without the 30-unit reserve. The
            // height is that of the tallest visible child.
            return new Size( ourWidth, ourHeight ) ;
        }
    }
}
