using System.Windows.Controls;

namespace SpExec.Controls.Wpf.Common.Controls
{
	/// <summary>
	/// Shows the level of a <see cref="ViewModels.VolumeVM"/> (its DataContext).
	/// </summary>
	public class VolumeIndicator : UserControl
	{
	}
}
