/*
 * An ItemsControl whose NonDisplayedItems property mirrors the items its ItemHidingStackPanel
 * could not fit. After initialization it takes the "CustomStackTemplate" panel template from the
 * surrounding resources. Once loaded, it walks its visual tree from Border to ItemsPresenter to
 * panel and binds its own NonDisplayedItems one way to the panel's property. Each measure pass
 * that replaces the panel's list then updates this control.
 */
using System ;
using System.Collections.ObjectModel ;
using System.Windows ;
using System.Windows.Controls ;
using System.Windows.Data ;
using System.Windows.Media ;

using Zentevik.GALNENIA.SpeechExec ;

namespace SpExec.Controls.Wpf.Toolbar
{
    public class ItemHidingItemsControl : ItemsControl
    {
        /// <summary>
        /// The change callback does nothing. The value stays at its default of null until the
        /// Loaded handler manages to bind it.
        /// </summary>
        public static readonly DependencyProperty NonDisplayedItemsProperty  =  DependencyProperty.Register( "NonDisplayedItems", typeof( ObservableCollection<object> ), typeof( ItemHidingItemsControl ), new UIPropertyMetadata( null, delegate ( DependencyObject depObj, DependencyPropertyChangedEventArgs args ) { } ) ) ;

        public ItemHidingItemsControl()
        {
            Trace.LogEnter( "ItemHidingItemsControl", "ItemHidingItemsControl") ;

            // The panel template is looked up once the control is initialized, when the resources
            // of the elements around it (the Toolbar's "CustomStackTemplate") can be reached; its
            // own resources are still empty in the constructor. Not found, the default panel stays.
            Initialized += delegate
            {
                ItemsPanelTemplate template = TryFindResource( "CustomStackTemplate" ) as ItemsPanelTemplate ;
                if ( template != null ) this.ItemsPanel = template ;
            } ;
            Loaded += XItemsControl_Loaded ;
        }

        private void XItemsControl_Loaded( object sender, RoutedEventArgs e )
        {
            Trace.LogEnter( "ItemHidingItemsControl", "XItemsControl_Loaded") ;

            // The handler expects the control template's root to be a Border whose Child is the
            // ItemsPresenter. Any other shape leaves the property unbound and null.
            Border border = this.GetVisualChild( 0 ) as Border ;
            if ( border != null )
            {
                ItemsPresenter itemPresenter = border.Child as ItemsPresenter ;
                if ( itemPresenter != null )
                {
                    // The presenter's first visual child is the panel instantiated from
                    // ItemsPanel. It is an ItemHidingStackPanel only when the template lookup
                    // succeeded.
                    ItemHidingStackPanel sp = VisualTreeHelper.GetChild( itemPresenter, 0 ) as ItemHidingStackPanel ;
                    if ( sp != null )
                    {
                        Binding binding = new Binding() ;
                        binding.Path = new PropertyPath( ItemHidingStackPanel.NonDisplayedItemsProperty ) ;
                        binding.Source = sp ;
                        // OneWay keeps the panel as the only writer. Each list the panel assigns
                        // during measure flows to this control, and nothing flows back.
                        binding.Mode = BindingMode.OneWay ;
                        try
                        {
                            SetBinding( NonDisplayedItemsProperty, binding ) ;
                        }
                        catch ( Exception ex )
                        {
                            // A binding failure is shown in a message box instead of being
                            // propagated out of the Loaded event.
                            MessageBox.Show( ex.Message ) ;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only traces the change; the base class rebuilds the panel.
        /// </summary>
        protected override void OnItemsPanelChanged( ItemsPanelTemplate oldItemsPanel, ItemsPanelTemplate newItemsPanel )
        {
            Trace.LogEnter( "ItemHidingItemsControl", "OnItemsPanelChanged") ;

            base.OnItemsPanelChanged( oldItemsPanel, newItemsPanel ) ;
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
    }
}
