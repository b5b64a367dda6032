using Infragistics.Win.UltraWinToolTip;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// The product's tool tip manager.
	/// </summary>
	public class ExecToolTipManager : UltraToolTipManager
	{
	}
}
