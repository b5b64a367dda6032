/*
 * Holds the correction editor's window background color and the string keys for its toolbar, menu
 * background panel and status bar, each key equal to its own name.
 */
using System.Drawing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Styling
{
    class RecognitionUIStyleConstants
    {
        #region constants

        internal static readonly Color CorrEdWindowBackgroundColor = Color.FromArgb(245, 243, 244);
        internal static string ULTRATOOLBARMAN_CORRED_TRANSPARENT_MENU= "ULTRATOOLBARMAN_CORRED_TRANSPARENT_MENU";

        internal const string CORRED_MENUBKGRPANEL = "CORRED_MENUBKGRPANEL";
        internal static string CORRED_ULTRASTATUSBAR = "CORRED_ULTRASTATUSBAR";
        #endregion        
    }

}
