using System;
using System.Windows;
using SpExec.Core.UI.Wpf.Windows;
using SpExec.WebDrive.Client.Activation.Configuration.ViewModels;
using SpExec.WebDrive.Client.Activation.Enums;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.Configuration.Windows
{
    /// <summary>
    /// The cloud drive settings dialog: account and folders, connection, transcription service and
    /// speech recognition pages over a <see cref="WebDriveConfigurationVM"/>. OK saves through the
    /// view model (which closes the dialog accepted); Cancel or the window's X leaves it not
    /// accepted.
    /// </summary>
    public partial class WebDriveClientConfigurationWindow : WndBaseWithHelp, IWebDriveConfigurationWindow
    {
        /// <summary>
        /// The dialog over the view model; the view model gets this window as owner of its
        /// warnings and this window's dispatcher.
        /// </summary>
        public WebDriveClientConfigurationWindow(WebDriveConfigurationVM vm)
        {
            Trace.LogEnter("WebDriveClientConfigurationWindow", "WebDriveClientConfigurationWindow");
            InitializeComponent();
            vm.Owner = this;
            vm.Dispatcher = Dispatcher;
            DataContext = vm;
        }

        /// <summary>
        /// Help topic of the settings dialog.
        /// </summary>
        public override int HelpId
        {
            get { return WebDriveHelpIDs.WebDriveSettings; }
            set { }
        }

        /// <summary>
        /// Shows the dialog owned by the given window; true when the settings were saved.
        /// </summary>
        public bool ShowConfigurationWindow(IntPtr parentWindowHandle)
        {
            Trace.LogEnter("WebDriveClientConfigurationWindow", "ShowConfigurationWindow");
            return ShowDialog(parentWindowHandle) == true;
        }

        /// <summary>
        /// Shows the warning over this dialog.
        /// </summary>
        public void ShowWarning(string warningMessage)
        {
            Trace.LogEnter("WebDriveClientConfigurationWindow", "ShowWarning");
            MessageBox.Show(this, warningMessage, Title, MessageBoxButton.OK, MessageBoxImage.Warning);
        }
    }
}
