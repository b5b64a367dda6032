using System;
using Zentevik.GALNENIA.SpeechExec;
using SpExec.WebDrive.Client.Activation.Enums;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// View model of the wizard's welcome page. It never switches pages itself; both commands only
    /// raise ActivationPageRequested with the page to show.
    /// </summary>
    public class WelcomePageVM : ObservableObject
    {
        /// <summary>
        /// Called when the activation page is requested
        /// </summary>
        public virtual event Action<ConfigurationWizardPages> ActivationPageRequested;

        /// <summary>
        /// Constructor of the <see cref="WelcomePageVM">WelcomePageVM</see> class
        /// </summary>
        public WelcomePageVM()
        {
            Trace.LogEnter("WelcomePageVM", "WelcomePageVM");
            // Commands are created in the constructor so they exist before the view binds to them.
            InitializeCommands();
        }

        /// <summary>
        /// Gets the "ShowActivationPage" relay command
        /// </summary>
        public RelayCommand ShowActivationPageCommand { get; private set; }

        /// <summary>
        /// Gets the "ShowChangeUserPage" relay command
        /// </summary>
        public RelayCommand ShowChangeUserPageCommand { get; private set; }

        /// <summary>
        /// Initializes the command objects
        /// </summary>
        private void InitializeCommands()
        {
            Trace.LogEnter("WelcomePageVM", "InitializeCommands");

            //
            // Assigned commands done here to have concise location of the commands to comequent methods
            //

            this.ShowActivationPageCommand = new RelayCommand(() =>
            {
                this.ShowActivationPage();
            });

            this.ShowChangeUserPageCommand = new RelayCommand(() =>
            {
                this.ShowChangeUserPage();
            });
        }

        /// <summary>
        /// Shows the activation page
        /// </summary>
        private void ShowActivationPage()
        {
            Trace.LogEnter("WelcomePageVM", "ShowActivationPage");

            // With no subscriber the request is dropped and nothing happens.
            if (this.ActivationPageRequested != null)
            {
                this.ActivationPageRequested(ConfigurationWizardPages.Activation);
            }
        }

        /// <summary>
        /// Shows the change user page
        /// </summary>
        private void ShowChangeUserPage()
        {
            Trace.LogEnter("WelcomePageVM", "ShowChangeUserPage");

            if (this.ActivationPageRequested != null)
            {
                // Change user goes through the same event as activation; only the page value tells
                // the subscriber which page to show.
                this.ActivationPageRequested(ConfigurationWizardPages.ChangeUser);
            }
        }

    }
}
