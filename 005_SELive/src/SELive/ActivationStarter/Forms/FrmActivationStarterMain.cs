/*
 * Hosts the activation starter's pages in one frame and drives the startup sequence once the form
 * is first shown. RunStartupSteps stops early, each time with its own page, if a SpeechExec
 * process is already running or the command line is bad. Otherwise it stores the parsed command
 * line in the shared InputConfiguration, shows a progress page and starts the
 * installed-application query. When the query reports completion, the handler picks either the
 * selection page or a no-suitable-application page, and with exactly one candidate it clicks that
 * item itself. Every page change goes through SetDisplayedPage.
 */
using System;
using System.Windows.Forms;

using SELive.ActivationStarter.Model;
using SELive.ActivationStarter.Utility;
using SELive.ActivationStarter.Controls;
using SELive.ActivationStarter.Controls.Pages;
using SELive.ActivationStarter.Controls.Factories;
using SELive.ActivationStarter.Activation;
using SELive.ActivationStarter.Activation.InputArguments;
using SELive.ActivationStarter.Resources;
using SELive.ActivationStarter.Controls.Pages.BasePages;

using SpeechExec.Core.UI.WinForms.Styling;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SELive.ActivationStarter.Forms
{
    public partial class FrmActivationStarterMain : Form
    {
        /// <summary>
        /// RunStartupSteps fills this and the completion handler reads it again, so parsing must
        /// succeed before the query starts.
        /// </summary>
        private InputConfiguration m_inputConfig = ObjectFactory.GetInstance<InputConfiguration>(true);

        public FrmActivationStarterMain()
        {
            Trace.LogEnter("FrmActivationStarterMain", "FrmActivationStarterMain");

            InitializeComponent();

            BackColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultWindowBackgroundColor;
            MinimizeBox = MaximizeBox = false;
            Text = ActivationStarterStrings.TitleActivateSpeechExecLive;
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            ControlBox = true;

            panFrame.BackColor = StyleConstants.DefaultFrameBorderColor;
            panInnerContent.BackColor = System.Drawing.Color.White;

            // Leaves the content panel empty until the first page is set.
            InnerContentControls.Clear();
        }

        protected override void OnShown(EventArgs e)
        {
            Trace.LogEnter("FrmActivationStarterMain", "OnShown");

            base.OnShown(e);

            // Running here rather than in the constructor means the window is already visible when
            // the checks and the query start.
            RunStartupSteps();
        }

        public void RunStartupSteps()
        {
            Trace.LogEnter("FrmActivationStarterMain", "RunStartupSteps");

            ActivationController activationController = ObjectFactory.GetInstance<ActivationController>(true);

            // checking running processes is independent from any user actions - runs immediately however it is not really fast
            if (activationController.IsAnySpeechExecProcessRunning())
            {
                SetDisplayedPage(new SpeechExecProcessAlreadyRunningPage());
                return;
            }

            // parse command line - this operation is fast, no point in running it on a separated thread
            try
            {
                // Any exception from parsing or from building the command-line information lands
                // in the catch below, and nothing after it runs.
                m_inputConfig.ParsedCommandLine =
                    activationController.ParseCommandLine(CommandLineArguments.I);

                ActivationCommandLineInformation cmdLineInfo = new ActivationCommandLineInformation();
                cmdLineInfo.Initialize(m_inputConfig.ParsedCommandLine);
                m_inputConfig.ActivationCommandLineInformation = cmdLineInfo;
                m_inputConfig.SEAppRole = cmdLineInfo.SEAppRole;
            }
            catch (Exception ex)  // check command line
            {
                Trace.Log("Error when parsing command line:" + ex.Message);

                SetDisplayedPage(new InvalidCommandLinePage(ex));
                return;
            }

            // create progress page - screen is blank until the query has finished
            StartupProgressPage _progressPage = new StartupProgressPage();
            // Shown before the query starts so that progress updates have a visible target.
            SetDisplayedPage(_progressPage);

            // query finished => unsubscribe and switch to the application list
            activationController.QueryInstalledApplicationsFinished += onQueryInstalledApplicationsFinished;
            // The handler is attached before the query starts, so a completion raised right away
            // is not missed.
            activationController.QueryInstalledApplications(_progressPage);
        }

        private void onQueryInstalledApplicationsFinished()
        {
            ActivationController activationController = ObjectFactory.GetInstance<ActivationController>();
            // unsubscribe from event after finished
            try
            {
                // Detaching keeps a later query from calling this handler a second time.
                activationController.QueryInstalledApplicationsFinished -= onQueryInstalledApplicationsFinished;
            }
            catch
            { 
                // in case of several start of querying possibly the event will not be subscribed next time
            }

            m_inputConfig.ApplicationInfoListForActivation = activationController.GetStartableApplicationInfoListForActivation(m_inputConfig.ActivationCommandLineInformation);

            ApplicationItemListPresenterBaseControl newPage = null;
            // With an empty list, the page variant is chosen by the application role taken from
            // the command line.
            if (m_inputConfig.ApplicationInfoListForActivation.Count > 0)
            {
                newPage = new SelectApplicationForActivationPage(
                    m_inputConfig.ApplicationInfoListForActivation
                    , m_inputConfig.ActivationCommandLineInformation);
            }
            else
            {
                newPage = new NoSuitableApplicationFoundControlFactory().Create(m_inputConfig.SEAppRole);
            }

            SetDisplayedPage(newPage);

            // don't display the UI  when there is only one  SE application to choose from
            // in this case simulate the click and continue
            if (m_inputConfig.ApplicationInfoListForActivation.Count == 1)
            {
                // The event args carry a new item built from just the type, which is all
                // OnListItemClick reads. The click then starts that application and has this form
                // closed.
                if (newPage is SelectApplicationForActivationPage)
                {
                    Enums.SEAppType appType = m_inputConfig.ApplicationInfoListForActivation[0].ApplicationType;

                    (newPage as SelectApplicationForActivationPage).OnListItemClick(new ActivationApplicationItemLinkClickedEventArgs(new ActivationApplicationItemControlBase(appType)));
                }
            }
        }

        internal Control.ControlCollection InnerContentControls { get { return panInnerContent.Controls; } }

        internal void SetDisplayedPage(BasePage newPage)
        {
            Trace.LogEnter("FrmActivationStarterMain", "SetDisplayedPage");

            InnerContentControls.Clear();
            InnerContentControls.Add(newPage);
            // After Clear the new page is the only control, so index 0 is that page.
            InnerContentControls[0].Dock = DockStyle.Fill;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Trace.LogEnter("FrmActivationStarterMain", "btnClose_Click");

            Close();
        }

        private void btnDummy_Leave(object sender, EventArgs e)
        {
            // Hides the button for good once focus first leaves it.
            btnDummy.Visible = false;
        }
    }
}
