/*
 * Hosts a templated drop-down for items the toolbar does not show: a button part opens a popup
 * that holds a selector, and choosing an item whose command can run moves keyboard focus onward
 * from that item. The default style key set in the static constructor lets the theme style supply
 * the template. OnApplyTemplate finds the three named parts in that template and wires their
 * events. IsPopupOpen holds the open state; the opener sets it to true, the Escape key sets it
 * back to false, and nothing in this class reads it.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace SpExec.Controls.Wpf.Toolbar
{
    public class NonDisplayedItemsControl : Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(NonDisplayedItemsControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(NonDisplayedItemsControl), new UIPropertyMetadata(null));
        public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(NonDisplayedItemsControl), new UIPropertyMetadata(false));
        public static readonly DependencyProperty ItemTemplateProperty = DependencyProperty.Register("ItemTemplate", typeof(ControlTemplate), typeof(NonDisplayedItemsControl), new UIPropertyMetadata(null));
        #region Fields
        /// <summary>
        /// These are template parts looked up in OnApplyTemplate; because of the 'as' casts, each
        /// stays null when the template lacks that part or supplies one of another type.
        /// </summary>
        private Popup _PopupControl;
        private ButtonBase _PopupOpener;
        private Selector _ItemsList;
        #endregion



        #region Public Properties
        public object Content
        {
            get { return (object)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }
        public object ItemsSource
        {
            get { return (object)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        public bool IsPopupOpen
        {
            get { return (bool)GetValue(IsPopupOpenProperty); }
            set { SetValue(IsPopupOpenProperty, value); }
        }
        public ControlTemplate ItemTemplate
        {
            get { return (ControlTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        #endregion

        static NonDisplayedItemsControl()
        {
            // This makes the theme style lookup use this type rather than the inherited Control
            // key; without that style there is no template, and OnApplyTemplate finds none of the
            // parts.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(NonDisplayedItemsControl), new FrameworkPropertyMetadata(typeof(NonDisplayedItemsControl)));
        }


        #region Public Methods
        public override void OnApplyTemplate()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("NonDisplayedItemsControl", "OnApplyTemplate");
            base.OnApplyTemplate();

            if (Template != null)
            {
                _PopupControl = Template.FindName("PART_PopupList", this) as Popup;
                _ItemsList = Template.FindName("PART_ItemsList", this) as Selector;
                _PopupOpener = Template.FindName("PART_PopupOpener", this) as ButtonBase;

                // Events are wired only when all three parts are found, so a template that lacks
                // any one of them gives a control without this behaviour.
                if (_PopupControl != null && _ItemsList != null && _PopupOpener != null)
                {
                    _PopupOpener.Click += delegate(object s, RoutedEventArgs e)
                    {
                        IsPopupOpen = true;
                        if (_ItemsList.Items != null)
                        {
                            // Refreshing makes the list re-read its collection view as the popup
                            // opens, so any filter or sort is applied again.
                            _ItemsList.Items.Refresh();
                        }
                        // This requests focus traversal onward from the selector, so keyboard
                        // input can go into the opened list.
                        _ItemsList.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                    };
                    
                    _ItemsList.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
                    {
                        // This acts only when the selector is a ListBox and the new selection is a
                        // ButtonTool; any other sender, any other item type, or a cleared
                        // selection leaves focus untouched.
                        ListBox me = sender as ListBox;
                        SpExec.Common.Tools.ButtonTool bt = me != null ? me.SelectedItem as SpExec.Common.Tools.ButtonTool : null;
                        if (me != null && bt != null)
                        {
                            // ContainerFromItem returns null when no container has been generated
                            // for the item, and the next check covers that case.
                            ListBoxItem lbi = (ListBoxItem)me.ItemContainerGenerator.ContainerFromItem(bt);
                            // Focus only follows items whose command can run with a null
                            // parameter, so a disabled command leaves focus where it is.
                            if (lbi != null && bt.CommandTool.Command.CanExecute(null))
                            {
                                // Focusing the container first makes it the starting point, so the
                                // traversal then goes to the element after it.
                                lbi.Focus();
                                lbi.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
                            }
                        }
                    });

                    _PopupControl.PreviewKeyDown += delegate(object s, KeyEventArgs e)
                    {
                        if (e.Key == Key.Escape)
                        {
                            IsPopupOpen = false;
                            // Marking the key handled stops it from reaching handlers further
                            // along, including KeyDown on elements inside the popup.
                            e.Handled = true;
                        }
                    };
                }
            }
        }
        #endregion
    }
}
