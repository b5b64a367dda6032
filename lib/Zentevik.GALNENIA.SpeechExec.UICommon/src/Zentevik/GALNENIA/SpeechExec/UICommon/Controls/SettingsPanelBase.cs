using System.Windows.Forms;
using Infragistics.Win.UltraWinTabControl;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// Base of the settings and wizard panels: a user control with the panel panAll and,
	/// optionally, a tab control whose tabs can be found by name.
	/// </summary>
	public class SettingsPanelBase : UserControl
	{
		/// <summary>
		/// The panel every settings panel has; derived designers lay it out.
		/// </summary>
		protected Panel panAll;

		/// <summary>
		/// Creates the panel with panAll.
		/// </summary>
		public SettingsPanelBase()
		{
			Trace.LogEnter("SettingsPanelBase", "SettingsPanelBase");
			panAll = new Panel();
			panAll.Name = "panAll";
			Controls.Add(panAll);
		}

		/// <summary>
		/// The tab control of the panel; null when it has none.
		/// </summary>
		protected virtual UltraTabControl TabCtrl
		{
			get { return null; }
		}

		/// <summary>
		/// The tab of TabCtrl whose key is the name, or null.
		/// </summary>
		protected UltraTab getUltraTabByName(string name)
		{
			if (TabCtrl == null)
			{
				return null;
			}
			foreach (UltraTab tab in TabCtrl.Tabs)
			{
				if (tab.Key == name)
				{
					return tab;
				}
			}
			return null;
		}
	}
}
