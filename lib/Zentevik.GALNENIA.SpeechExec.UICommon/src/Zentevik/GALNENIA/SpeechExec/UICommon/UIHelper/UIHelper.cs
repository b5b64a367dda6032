using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolTip;
using Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.UIHelper
{
	/// <summary>
	/// Helpers that join WinForms controls to view models.
	/// </summary>
	public class UIHelper
	{
		/// <summary>
		/// Shows a view model's error on a control: the control is visible while the field has an
		/// error and its tool tip shows the error text.
		/// </summary>
		public class ToolTipHelper
		{
			private static readonly ToolTipHelper m_instance = new ToolTipHelper();

			/// <summary>The helper.</summary>
			public static ToolTipHelper I
			{
				get { return m_instance; }
			}

			/// <summary>
			/// Makes <paramref name="control"/> show the error of field <paramref name="field"/> of
			/// <paramref name="viewModel"/>, now and whenever it changes.
			/// </summary>
			public void BindControlToViewModelError(UltraToolTipManager toolTipManager, Control control, ViewModelBase viewModel, int field)
			{
				Trace.LogEnter("ToolTipHelper", "BindControlToViewModelError", "{0}", field);
				Update(toolTipManager, control, viewModel, field);
				viewModel.ErrorsChanged += changedField =>
				{
					if (changedField == field && !control.IsDisposed) { Update(toolTipManager, control, viewModel, field); }
				};
			}

			private static void Update(UltraToolTipManager toolTipManager, Control control, ViewModelBase viewModel, int field)
			{
				string error = viewModel.GetError(field);
				control.Visible = error != null;
				toolTipManager.SetUltraToolTip(control, new UltraToolTipInfo(error, ToolTipImage.Error, null, error != null ? DefaultableBoolean.True : DefaultableBoolean.False));
			}
		}
	}
}
