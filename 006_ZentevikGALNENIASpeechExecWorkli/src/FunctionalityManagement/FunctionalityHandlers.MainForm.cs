using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.UploadQueue;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// The members of the handlers that belong to the main window.
    /// </summary>
    internal sealed partial class FunctionalityHandlers
    {
        /// <summary>The smart-key licence window of the main window.</summary>
        private static readonly FrmLicInfo m_frmLicInfo = new FrmLicInfo();

        /// <summary>The main window.</summary>
        private static WLMainForm WLMainForm => FormManager.I.WLMain;

        /// <summary>
        /// Goes online with the cloud drive to resolve an upload conflict: the upload queue starts
        /// again.
        /// </summary>
        internal static void GoOnline()
        {
            Trace.LogEnter(nameof(FunctionalityHandlers), nameof(GoOnline));
            WebDriveQueueUploader.I.Restart();
        }
    }
}
