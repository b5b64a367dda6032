/*
 * Builds the panel's visual tree in code. An item template pairs a name label with an editable
 * value box; an items list bound to the DataContext's Properties sits in a scroll viewer, and a
 * button bound to its Command is docked at the bottom.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace SpExec.Controls.Wpf.Common.Controls
{
	/// <summary>
	/// Shows a <see cref="ViewModels.DictationPropertiesVM"/> (its DataContext): one name and value box per
	/// property and a button for the panel's command.
	/// </summary>
	public class DictationPropertiesPanelControl : UserControl
	{
		/// <summary>
		/// Creates the panel.
		/// </summary>
		public DictationPropertiesPanelControl()
		{
			FrameworkElementFactory row = new FrameworkElementFactory(typeof(StackPanel));
			row.SetValue(StackPanel.MarginProperty, new Thickness(4));
			FrameworkElementFactory name = new FrameworkElementFactory(typeof(TextBlock));
			name.SetBinding(TextBlock.TextProperty, new Binding("Name"));
			FrameworkElementFactory value = new FrameworkElementFactory(typeof(TextBox));
			// Two-way with PropertyChanged as trigger writes each keystroke back to the item's
			// Value, rather than waiting for the box to lose focus.
			value.SetBinding(TextBox.TextProperty, new Binding("Value") { Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
			row.AppendChild(name);
			row.AppendChild(value);

			// The factory tree is only a blueprint: the template creates a separate row from it
			// for each property item.
			ItemsControl list = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = row } };
			list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Properties"));
			Button button = new Button { Content = "Properties...", Margin = new Thickness(4) };
			button.SetBinding(Button.CommandProperty, new Binding("Command"));
			DockPanel.SetDock(button, Dock.Bottom);

			DockPanel panel = new DockPanel();
			// The button must be added before the scroll viewer, because a DockPanel's last child
			// fills the space left over.
			panel.Children.Add(button);
			panel.Children.Add(new ScrollViewer { Content = list, VerticalScrollBarVisibility = ScrollBarVisibility.Auto });
			Content = panel;
		}
	}
}
