using System.Windows.Controls;
using System.Windows.Data;

namespace SpExec.Controls.Wpf.Common.Controls
{
	/// <summary>
	/// Shows the level of a <see cref="ViewModels.VolumeVM"/> (its DataContext) as a bar from 0 to 100.
	/// </summary>
	public class VolumeIndicator : UserControl
	{
		/// <summary>
		/// Creates the indicator.
		/// </summary>
		public VolumeIndicator()
		{
			ProgressBar bar = new ProgressBar { Minimum = 0, Maximum = 100, MinHeight = 6 };
			bar.SetBinding(ProgressBar.ValueProperty, new Binding("Value") { Mode = BindingMode.OneWay });
			Content = bar;
		}
	}
}
