/*
 * Flattens a collection of groups into one sequence of their tools for binding. A tool passes if
 * it is customizable or IsDisplayingNonCustomizableItems is on. A TemporaryHideableTool must also
 * have IsReallyVisible true. A null value or any other input type gives an empty sequence, and
 * ConvertBack throws, so the binding is one-way.
 */
#region Using Directives
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using SpExec.Common.Tools;
using SpExec.Controls.Wpf.Toolbar.ViewModels;

using Zentevik.GALNENIA.SpeechExec;
#endregion Using Directives

namespace SpExec.Controls.Wpf.Toolbar.Converters
{
    public class GroupCollectionToToolCollectionDisplayingNonCustomizableItemsConverter: IValueConverter
    {
        public bool IsDisplayingNonCustomizableItems { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("GroupCollectionToToolCollectionDisplayingNonCustomizableItemsConverter", "Convert");

            IEnumerable<Tool> tools = Enumerable.Empty<Tool>();

            if (value != null)
            {
                // If an ObservableCollection<object> holds any element that is not a Group, Cast
                // throws when the result is enumerated.
                ObservableCollection<object> collection = value as ObservableCollection<object>;
                if (collection != null)
                {                    
                    // The query is deferred, so the switch and the visibility flags are read when
                    // the binding target enumerates the result, not here. For example, a
                    // non-customizable plain ToolbarTool appears only when the switch is on, and a
                    // TemporaryHideableTool that is temporarily hidden never appears. Each tool
                    // must be a ToolbarTool or the cast throws.
                    var tmp = collection.Cast<Group>().
                        SelectMany(g => g.Tools, (g, t) => new { g, t }).
                        Where(e => (((ToolbarTool)e.t).IsCustomizable || IsDisplayingNonCustomizableItems)
                            && (!(e.t is TemporaryHideableTool) || ((TemporaryHideableTool)e.t).IsReallyVisible)).
                        Select(e => e.t);
                        
                    tools = tmp;
                }
                // ObservableCollection<Group> is a different type from
                // ObservableCollection<object>, so at most one of the two branches matches.
                ObservableCollection<Group> groups = value as ObservableCollection<Group>;
                if (groups != null)
                {
                    var tmp = groups.SelectMany(g => g.Tools, (g, t) => new { g, t }).
                        Where(e => (((ToolbarTool)e.t).IsCustomizable || IsDisplayingNonCustomizableItems)
                            && (!(e.t is TemporaryHideableTool) || ((TemporaryHideableTool)e.t).IsReallyVisible)).
                        Select(e => e.t);

                    tools = tmp;
                }
            }

            return tools;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            Trace.LogEnter("GroupCollectionToToolCollectionDisplayingNonCustomizableItemsConverter", "ConvertBack");
            throw new NotImplementedException();
        }
    }

}
