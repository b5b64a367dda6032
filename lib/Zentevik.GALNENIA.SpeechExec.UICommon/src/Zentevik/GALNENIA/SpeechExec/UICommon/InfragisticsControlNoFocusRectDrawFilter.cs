using Infragistics.Win;

namespace Zentevik.GALNENIA.SpeechExec.UICommon
{
	/// <summary>
	/// Draw filter that keeps an Infragistics control from drawing the dotted focus rectangle.
	/// </summary>
	public class InfragisticsControlNoFocusRectDrawFilter : IUIElementDrawFilter
	{
		/// <summary>Skips the focus phase.</summary>
		public bool DrawElement(DrawPhase drawPhase, ref UIElementDrawParams drawParams)
		{
			return drawPhase == DrawPhase.BeforeDrawFocus;
		}

		/// <summary>Only the focus phase.</summary>
		public DrawPhase GetPhasesToFilter(ref UIElementDrawParams drawParams)
		{
			return DrawPhase.BeforeDrawFocus;
		}
	}
}
