/*
 * Holds one ordered group of menu items; MenuItemGroupCollection flattens several groups into one
 * list and puts a separator between neighbouring groups.
 */
using System.Windows;
using System.Windows.Controls;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using SpExec.Common.Tools;
using SpExec.Recorder.Types.UI;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
    public class MenuItemGroup
    {
        public MenuItemTool[] Children { get; private set; }

        public MenuItemGroup(MenuItemTool[] menuItems)
        {
            Trace.LogEnter("MenuItemGroup", "MenuItemGroup");
            // Stores the caller's array itself, not a copy.
            Children = menuItems;
        }
    }
}
