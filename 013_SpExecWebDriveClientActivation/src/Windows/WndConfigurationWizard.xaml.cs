using System;
using System.Windows;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.ViewModels;
using SpExec.Core.UI.Wpf.Windows;

namespace SpExec.WebDrive.Client.Activation.Windows
{
    /// <summary>
    ///     Configuration Wizard window for the WebDrive. Used before SpeechExec UI is ready to start.   
    /// </summary>
    public partial class WndConfigurationWizard : WndBaseWithHelp, IWebDriveConfigurationWizard
    {
        /// <summary>
        /// Constructor of the <see cref="WndConfigurationWizard"/> class
        /// </summary>
        /// <param name="vm">The <see cref="ConfigurationWizardVM">ConfigurationWizardVM</see> instance</param>
        public WndConfigurationWizard(ConfigurationWizardVM vm)
        {
            Trace.LogEnter("WndConfigurationWizard", "WndConfigurationWizard");
            InitializeComponent();
            // HelpId casts DataContext, so it must stay a ConfigurationWizardVM.
            this.DataContext = vm;
        }

        #region WndBaseWithHelp Overrides

        /// <summary>
        ///  Gets the help for the window from help.<para/>
        ///  Leave the help Id to the value specified for a window for calling the help.Show()
        /// </summary>
        public override int HelpId
        {
            // The ID comes from the view model, so help follows the wizard's current page rather
            // than one fixed window ID.
            get { return ((ConfigurationWizardVM)DataContext).HelpId; }
            // Assigned values are ignored; the ID is always read from the view model.
            set { }
        }

        #endregion

        public void ShowConfigurationWizard(IntPtr parentWindowHandle)
        {
            this.ShowDialog(parentWindowHandle);
        }
    }
}
