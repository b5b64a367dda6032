/*
 * Flattens an array of item groups into one observable list for a menu, adding a separator
 * MenuItemTool between each pair of neighbouring groups, and keeps those separators tidy. Every
 * group item gets a handler that reruns UpdateSeparators whenever its IsVisible changes, so
 * leading, trailing and repeated separators are hidden as items come and go.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    public class MenuItemGroupCollection
    {
        public ObservableKeyedCollection<MenuItemTool> Children { get; set; }

        public MenuItemGroupCollection(MenuItemGroup[] groups)
        {
            Trace.LogEnter("MenuItemGroupCollection", "MenuItemGroupCollection");
            Children = new ObservableKeyedCollection<MenuItemTool>();
            var groupNr = 0;
            foreach (MenuItemGroup group in groups)
            {
                var items = group.Children;
                
                for (int j = 0; j < items.Length; j++)
                {
                    var tool = items[j];
                    // `tool` is declared inside the loop body, so each lambda compares against its
                    // own item's property name.
                    tool.PropertyChanged +=
                            (s, e) =>
                            {
                                if (e.PropertyName == tool.GetPropertyName(x => x.IsVisible))
                                {
                                    UpdateSeparators();
                                }
                            };
                    Children.Add(tool);
                }
                // Example: groups {A, B} and {C} give A, B, separator, C; an empty middle group
                // gives two separators in a row, which HideSeparatorDuplicated later hides. With
                // an empty groups array nothing is added.
                if (groupNr != groups.Length - 1)
                {
                    // Inserted separators get no IsVisible handler, so hiding them inside
                    // UpdateSeparators does not call it again.
                    Children.Add(new MenuItemTool());
                }
                groupNr++;
            }

            UpdateSeparators();
        }

        private void UpdateSeparators()
        {
            Trace.LogEnter("MenuItemGroupCollection", "UpdateSeparators");
            // Everything is shown first so that separators hidden by an earlier pass come back
            // when items reappear; then the edges are trimmed and runs are collapsed. Example: A
            // visible, separator, B hidden, separator, C visible ends as A, separator, C.
            EnableAllSeparators();
            HideSeparatorIfFirstVisibleItem(Children);//top part of the menu
            HideSeparatorIfFirstVisibleItem(Children.Reverse());//hide the bottom part of the menu
            HideSeparatorDuplicated();
        }

        private void EnableAllSeparators()
        {
            Trace.LogEnter("MenuItemGroupCollection", "EnableAllSeparators");
            foreach (var menuItem in Children)
            {
                if (menuItem.IsSeparator)
                {
                    menuItem.IsVisible = true;
                }
            }
        }

        private void HideSeparatorDuplicated()
        {
            Trace.LogEnter("MenuItemGroupCollection", "HideSeparatorDuplicated");
            bool firstVisibleSeparatorFound = false;
            foreach (var menuItem in Children)
            {
                // A separator starts a run even if an edge pass already hid it; only a visible
                // non-separator ends the run, so hidden items between two separators do not keep
                // both.
                if (menuItem.IsSeparator && !firstVisibleSeparatorFound)
                {
                    firstVisibleSeparatorFound = true;
                }
                else if (menuItem.IsSeparator == true && firstVisibleSeparatorFound == true)
                {
                    menuItem.IsVisible = false;
                }
                else if (menuItem.IsSeparator == false && menuItem.IsVisible == true)
                {
                    firstVisibleSeparatorFound = false;
                }
            }
        }

        private void HideSeparatorIfFirstVisibleItem(IEnumerable<MenuItemTool> children)
        {
            Trace.LogEnter("MenuItemGroupCollection", "HideSeparatorIfFirstVisibleItem");
            // Used in both directions: walking forward hides separators before the first visible
            // item, and walking reversed hides those after the last one; with no visible item at
            // all, every separator is hidden.
            foreach (var menuItem in children)
            {
                //found the first visible non-separator? If not hide all separators
                if (menuItem.IsSeparator == false && menuItem.IsVisible == true)
                {
                    break;
                }
                if (menuItem.IsSeparator)
                {
                    menuItem.IsVisible = false;
                }
            }
        }
    }
}
