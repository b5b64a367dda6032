/*
 * Splits the toolbar tools between two list views, one for visible tools and one for hidden tools,
 * with both grouped by their group's text. Each list sets up its collection view once, on its
 * first Loaded event. After that the filter is reapplied whenever the view model raises
 * SettingChanged, because a view does not re-filter on its own when an item's IsVisible changes.
 */
#region Using Directives
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Zentevik.GALNENIA.SpeechExec;

using SpExec.Controls.Wpf.Toolbar.ViewModels;
#endregion Using Directives

namespace SpExec.Controls.Wpf.Toolbar.Controls
{
    /// <summary>
    /// Interaction logic for ToolbarCustomizingControl.xaml
    /// </summary>
    public partial class ToolbarCustomizingControl : UserControl
    {
        public ToolbarCustomizingControl()
        {
            Trace.LogEnter("ToolbarCustomizingControl", "ToolbarCustomizingControl");

            InitializeComponent();

            // Each list is configured on its own Loaded event, by which time the DataContext read
            // by SetItemsVisibilityCommon is expected to be in place.
            lvVisibleItems.Loaded += new RoutedEventHandler(SetItemsVisibilityForVisibleItems);
            lvNotVisibleItems.Loaded += new RoutedEventHandler(SetItemsVisibilityForNotVisibleItems);
        }

        private void SetItemsVisibilityForVisibleItems(object sender, RoutedEventArgs e)
        {
            try
            {
                // Detaching makes setup run only on the first load, so reloading the control does
                // not add another SettingChanged handler. If the DataContext is not a
                // ToolbarCustomizingVM at that moment, setup is not retried.
                lvVisibleItems.Loaded -= SetItemsVisibilityForVisibleItems;
            }
            catch
            {
            }
            // Every item must be a ToolbarTool, or the cast in the filter throws.
            SetItemsVisibilityCommon(lvVisibleItems.Items, i => ((ToolbarTool)i).IsVisible);
        }

        private void SetItemsVisibilityForNotVisibleItems(object sender, RoutedEventArgs e)
        {
            try
            {
                lvNotVisibleItems.Loaded -= SetItemsVisibilityForNotVisibleItems;
            }
            catch
            {
            }
            SetItemsVisibilityCommon(lvNotVisibleItems.Items, i => !((ToolbarTool)i).IsVisible);
        }

        private void SetItemsVisibilityCommon(ItemCollection items, Predicate<object> predicate)
        {
            Trace.LogEnter("ToolbarCustomizingControl", "SetItemsVisibility");

            ToolbarCustomizingVM toolbarCustomizingVM = this.DataContext as ToolbarCustomizingVM;
            if (toolbarCustomizingVM != null)
            {
                CollectionView view = CollectionViewSource.GetDefaultView(items) as CollectionView;
                if (view != null)
                {
                    // The closure keeps this view and its predicate. Reassigning Filter and
                    // calling Refresh re-evaluates every item: a tool whose IsVisible became false
                    // leaves the visible list and appears in the other one.
                    toolbarCustomizingVM.SettingChanged += delegate
                    {
                        view.Filter = predicate;
                        view.Refresh();
                    };
                    // Clearing first keeps grouping at a single level, keyed by the "Group.Text"
                    // property path.
                    view.GroupDescriptions.Clear();
                    view.GroupDescriptions.Add(new PropertyGroupDescription("Group.Text"));
                    view.Filter = predicate;
                }
            }
        }
    }
}
