/*
 * Flattens a collection of groups into one sequence of their tools for a WPF binding. A tool is
 * kept only if it is customizable or IsDisplayingNonCustomizableItems is true. The input may be an
 * ObservableCollection of object or of Group; any other value, including null, gives an empty
 * sequence. The result is a lazy LINQ query, so the flag is read each time the binding enumerates
 * it. Converting back is not supported.
 */
using System ;
using System.Collections.Generic ;
using System.Collections.ObjectModel ;
using System.Globalization ;
using System.Linq ;
using System.Windows.Data ;

using SpExec.Common.Tools ;
using SpExec.Controls.Wpf.Toolbar.ViewModels ;

using Zentevik.GALNENIA.SpeechExec ;

namespace SpExec.Controls.Wpf.Toolbar.Converters
{
    public class GroupCollectionToToolCollectionConverter : IValueConverter 
    {
        public bool IsDisplayingNonCustomizableItems { get ; set ; }
        #region IValueConverter Members

        public object Convert( object value, Type targetType, object parameter, CultureInfo culture )
        {
            Trace.LogEnter( "GroupCollectionToToolCollectionConverter", "Convert") ;

            IEnumerable<Tool> tools = Enumerable.Empty<Tool>() ;

            if ( value != null )
            {
                ObservableCollection<object> groups = value as ObservableCollection<object> ;
                if ( groups != null )
                {
                    // Every element must be a Group and every tool a ToolbarTool, or the casts
                    // throw once the sequence is enumerated, not here.
                    tools = groups.Cast<Group>()
                      .SelectMany( g => g.Tools, ( g, t ) => new { group = g, tool = t } )
                      .Where( e => ( ( ToolbarTool )e.tool ).IsCustomizable || IsDisplayingNonCustomizableItems )
                      .Select( e => e.tool ) ;
                }

                // At most one of the two checks can match, because the two generic collection
                // types are distinct.
                ObservableCollection<Group> groups2 = value as ObservableCollection<Group> ;
                if ( groups2 != null )
                {
                    tools = groups2
                      .SelectMany( g => g.Tools, ( g, t ) => new { group = g, tool = t } )
                      .Where( e => ( ( ToolbarTool )e.tool ).IsCustomizable || IsDisplayingNonCustomizableItems )
                      .Select( e => e.tool ) ;
                }
            }

            return tools ;
        }

        public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture )
        {
            Trace.LogEnter( "GroupCollectionToToolCollectionConverter", "ConvertBack") ;
            // The converter throws on any write from the target, so bindings that use it must flow
            // one way.
            throw new NotSupportedException() ;
        }

        #endregion
    }
}
