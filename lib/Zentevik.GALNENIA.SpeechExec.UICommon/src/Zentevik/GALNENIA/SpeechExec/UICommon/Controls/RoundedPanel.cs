using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// A panel with rounded corners. Plainest form (square corners); the on-line recognition issue completes it.
	/// </summary>
	public class RoundedPanel : Panel
	{
		/// <summary>Radius of the corners.</summary>
		public int Curvature { get; set; }
	}
}
