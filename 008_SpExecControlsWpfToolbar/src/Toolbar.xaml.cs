/*
 * Code-behind for the Toolbar user control. Its constructor traces entry and builds the
 * XAML-defined content through InitializeComponent.
 */
using System.Windows ;
using System.Windows.Controls ;

using Zentevik.GALNENIA.SpeechExec ;

namespace SpExec.Controls.Wpf.Toolbar
{
    /// <summary>
    /// Interaction logic for Toolbar.xaml
    /// </summary>
    public partial class Toolbar : UserControl
    {
        public Toolbar()
        {
            Trace.LogEnter( "Toolbar", "Toolbar") ;

            InitializeComponent() ;
        }
    }
}
