/*
 * Shows a marquee progress bar and a status line while installed applications are queried, and is
 * passed to that query to receive progress. Both setters can be called from any thread. Off the UI
 * thread they call themselves again through a blocking Invoke, so the controls are only touched on
 * the thread that owns them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Controls.Pages
{
    public partial class StartupProgressPage : 
        BasePages.BasePage
        , Interfaces.IProgressControl
    {
        public StartupProgressPage()
        {
            Trace.LogEnter("StartupProgressPage", "StartupProgressPage");

            InitializeComponent();

            BackColor = Color.White; 
            lblProgressText.ForeColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;

            if (!DesignMode)
            {
                // Replaces the designer's placeholder text with an empty line at run time.
                SetProgressText("");
            }
        }

        public string ProgressText { get { return lblProgressText.Text; } }

        public void SetProgressText(string newProgressTextValue)
        {
            Trace.LogEnter("StartupProgressPage", "SetProgressText", "{0}", new object[] { newProgressTextValue });

            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has run the call. The return keeps the label
                // from also being set off that thread.
                Invoke(new Action<string>(SetProgressText)
                    , new object[] { newProgressTextValue });

                return;
            }
            
            lblProgressText.Text = newProgressTextValue;
        }

        public void SetProgressBarVisibility(bool newVisibilityValue)
        {
            Trace.LogEnter("StartupProgressPage", "SetProgressBarVisibility", "{0}", new object[] { newVisibilityValue });

            if (InvokeRequired)
            {
                Invoke(new Action<bool>(SetProgressBarVisibility)
                    , new object[] { newVisibilityValue });

                return;
            }

            // Once this has run, the bar shows the marquee animation whenever it is
            // made visible again.
            progProgressBar.Style = ProgressBarStyle.Marquee;
            progProgressBar.Visible = newVisibilityValue;
        }

        public bool ProgressBarVisible { get { return progProgressBar.Visible; } }
    }
}
