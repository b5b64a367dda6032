using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SpExec.Controls.Wpf.Common.Controls
{
	/// <summary>
	/// Shows a level from 0 to 100 as a bar. The DataContext is a <see cref="ViewModels.VolumeVM"/> (its
	/// Value), or a meter view model holding one as VolumeVM; a meter's LocalizedStateText is written over
	/// the bar.
	/// </summary>
	public class VolumeIndicator : UserControl
	{
		/// <summary>
		/// Creates the indicator.
		/// </summary>
		public VolumeIndicator()
		{
			ProgressBar bar = new ProgressBar { Minimum = 0, Maximum = 100, MinHeight = 6 };
			PriorityBinding level = new PriorityBinding();
			level.Bindings.Add(new Binding("VolumeVM.Value") { Mode = BindingMode.OneWay });
			level.Bindings.Add(new Binding("Value") { Mode = BindingMode.OneWay });
			bar.SetBinding(ProgressBar.ValueProperty, level);
			TextBlock state = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center, VerticalAlignment = VerticalAlignment.Center };
			state.SetBinding(TextBlock.TextProperty, new Binding("LocalizedStateText") { Mode = BindingMode.OneWay });
			Grid grid = new Grid();
			grid.Children.Add(bar);
			grid.Children.Add(state);
			Content = grid;
		}
	}
}
