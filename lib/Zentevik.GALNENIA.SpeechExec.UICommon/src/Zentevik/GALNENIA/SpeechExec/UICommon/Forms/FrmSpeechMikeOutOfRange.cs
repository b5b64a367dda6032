using System.Drawing;
using System.Windows.Forms;
using SpExec.Core.UI.Resources;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// The notice that a wireless SpeechMike is out of range; a button press on the device (or OK) closes it.
	/// </summary>
	public class FrmSpeechMikeOutOfRange : FrmBase
	{
		/// <summary>
		/// Creates the notice.
		/// </summary>
		public FrmSpeechMikeOutOfRange()
		{
			Trace.LogEnter("FrmSpeechMikeOutOfRange", "FrmSpeechMikeOutOfRange");
			RestoreSizeInFirstPaint = false;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(340, 100);
			Text = "SpeechMike";
			Label label = new Label { Text = "The SpeechMike is out of range. Bring it closer to its docking station and press a button.", Bounds = new Rectangle(12, 12, 316, 44) };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Bounds = new Rectangle(244, 64, 84, 26) };
			Controls.Add(label);
			Controls.Add(ok);
			AcceptButton = ok;
		}
	}
}
