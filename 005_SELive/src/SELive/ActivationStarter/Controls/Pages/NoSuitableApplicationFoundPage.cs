/*
 * Offers download links when no suitable installed application exists. Clicking a list item looks
 * up the download address for that item's application type, opens it through ProcessHelper, and
 * then closes the form hosting the page. If the address can't be found or opened, the failure is
 * logged and the form still closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SELive.ActivationStarter.Utility;
using SELive.ActivationStarter.Constants;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SELive.ActivationStarter.Controls.Pages
{
    public partial class NoSuitableApplicationFoundPage 
        : BasePages.ApplicationItemListPresenterBaseControl
    {
        public NoSuitableApplicationFoundPage()
        {
            Trace.LogEnter("NoSuitableApplicationFoundPage", "NoSuitableApplicationFoundPage");

            InitializeComponent();

            BackColor = Color.White;
            lblNoSuitableAppFound.ForeColor = SpeechExec.Core.UI.WinForms.Styling.StyleConstants.DefaultForeColor;
        }

        internal void OnListItemClick(ActivationApplicationItemLinkClickedEventArgs e)
        {
            Trace.LogEnter("NoSuitableApplicationFoundPage", "OnListItemClick");

            // This stays empty if the lookup throws, so the logged message then shows empty
            // parentheses.
            string _downloadURL = "";

            try
            {
                _downloadURL = ApplicationDownloadURLs.DownloadURLByAppType[e.SourceApplicationItem.ApplicationType];
                ObjectFactory.GetInstance<ProcessHelper>().Start(_downloadURL);
            }
            catch (Exception ex)
            {
                Trace.LogError(string.Format("Error when opening download URL ({0}): {1}", _downloadURL, ex.Message));
                Trace.LogDebug(ex);
            }

            // This runs after the try block whether or not the address opened.
            Form hostingForm = ObjectFactory.GetInstance<ControlUtilities>().FindForm(this);
            if (hostingForm != null)
            {
                ObjectFactory.GetInstance<FormUtilities>().CloseForm(hostingForm);
            }
        }
    }
}
