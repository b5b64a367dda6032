using System.Windows.Controls;

namespace SpExec.Controls.Wpf.Common.Controls
{
	/// <summary>
	/// Shows a <see cref="ViewModels.DictationPropertiesVM"/> (its DataContext).
	/// </summary>
	public class DictationPropertiesPanelControl : UserControl
	{
	}
}
