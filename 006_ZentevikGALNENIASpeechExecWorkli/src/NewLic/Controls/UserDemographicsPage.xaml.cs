using System.Windows.Controls;
using System.Windows.Markup;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;
using System.Windows;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Controls
{
    /// <summary>
    /// Interaction logic for UserDemographicsPage.xaml
    /// </summary>
    public partial class UserDemographicsPage : UserControl
    {
        /// <summary>
        /// Code-behind for the XAML page. The ItemsControl "lv" is declared in markup;
        /// InitializeComponent creates it, so it is null before that call.
        /// </summary>
        public UserDemographicsPage()
        {

            // Logged before InitializeComponent runs, so entry is still traced if the markup fails
            // to load.
            Trace.LogEnter("UserDemographicsPage", "UserDemographicsPage");
            InitializeComponent();

        }
    } // End of UserDemographicsPage class
} // End of Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Controls namespace
