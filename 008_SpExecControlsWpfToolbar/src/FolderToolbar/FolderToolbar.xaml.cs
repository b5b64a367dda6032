/*
 * Code-behind for the folder toolbar view; the constructor logs entry and loads the XAML-defined
 * content through InitializeComponent.
 */
#region Using Directives
using Zentevik.GALNENIA.SpeechExec;
using System.Windows;
using System.Windows.Controls;

#endregion Using Directives
namespace SpExec.Controls.Wpf.Toolbar.FolderToolbar
{
    /// <summary>
    /// Interaction logic for FolderToolbar.xaml
    /// </summary>
    public partial class FolderToolbar : UserControl
    {
        public FolderToolbar()
        {
            Trace.LogEnter("FolderToolbar", "FolderToolbar");
            InitializeComponent();
        }
    }
}
