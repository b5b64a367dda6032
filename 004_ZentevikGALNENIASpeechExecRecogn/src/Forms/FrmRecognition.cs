using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Forms
{
    /// <summary>
    /// The window that hosts the live dictation editor control. It holds the status bar in which the
    /// control shows its state.
    /// </summary>
    public class FrmRecognition : FrmBase
    {
        private readonly StatusStrip _statusBar = new StatusStrip();
        private readonly ToolStripStatusLabel _statusText = new ToolStripStatusLabel { Spring = true, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };

        /// <summary>
        /// Creates the window.
        /// </summary>
        public FrmRecognition()
        {
            Trace.LogEnter("FrmRecognition", "FrmRecognition");
            _statusBar.Items.Add(_statusText);
            Controls.Add(_statusBar);
        }

        /// <summary>
        /// Shows the text in the status bar.
        /// </summary>
        public void SetStatusbarText(string text)
        {
            _statusText.Text = text;
        }

        /// <summary>
        /// The text of the status bar.
        /// </summary>
        public string GetStatusbarText()
        {
            return _statusText.Text;
        }
    }
}
