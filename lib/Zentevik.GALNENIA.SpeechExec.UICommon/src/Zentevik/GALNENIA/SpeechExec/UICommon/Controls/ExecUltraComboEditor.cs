using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Controls
{
	/// <summary>
	/// The product's combo editor. Bound to a list (DataSource), its selected item carries the bound object as ListObject.
	/// </summary>
	public class ExecUltraComboEditor : UltraComboEditor
	{
		/// <summary>
		/// The selected item; for a bound list, an item whose ListObject is the bound object.
		/// </summary>
		public new ValueListItem SelectedItem
		{
			get
			{
				object selected = ((System.Windows.Forms.ComboBox)this).SelectedItem;
				if (selected == null || selected is ValueListItem)
				{
					return (ValueListItem)selected;
				}
				return new ValueListItem(selected, GetItemText(selected)) { ListObject = selected };
			}
		}
	}
}
