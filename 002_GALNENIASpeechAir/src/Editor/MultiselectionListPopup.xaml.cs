/*
 * Code-behind for a popup control that copies its ItemTemplate dependency property into two inner
 * lists, TooltipSelectedList and TooltipFromGroupList, whenever the property changes. It also
 * keeps its scroll viewer's ScrollChanged events from bubbling further.
 */
using System.Windows;
using System.Windows.Controls;

namespace GALNENIA.SpeechAir.Editor
{
	public partial class MultiselectionListPopup : UserControl
	{
		public MultiselectionListPopup()
		{
			this.InitializeComponent();
		}

		#region Behavior and Appearance
        private void PopupScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Marking the event handled stops it from routing to ancestor elements, unless their
            // handlers are registered to receive handled events.
            e.Handled = true;
        }

		#endregion

		#region Data
        public static readonly DependencyProperty ItemTemplateProperty =
          DependencyProperty.Register(
            "ItemTemplate",
            typeof(DataTemplate),
            typeof(MultiselectionListPopup),
            new UIPropertyMetadata(null, ItemTemplate_Changed)
          );

        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }

		private static void ItemTemplate_Changed(
		  DependencyObject obj, DependencyPropertyChangedEventArgs e)
		{
			MultiselectionListPopup s = obj as MultiselectionListPopup;
			DataTemplate newTemplate = e.NewValue as DataTemplate;
			// A null value is ignored, so clearing ItemTemplate leaves both lists with their
			// previous template.
			if (s == null || newTemplate == null)
			{
				return;
			}
			s.TooltipSelectedList.ItemTemplate = newTemplate;
			s.TooltipFromGroupList.ItemTemplate = newTemplate;
		}
		#endregion
	}
}
