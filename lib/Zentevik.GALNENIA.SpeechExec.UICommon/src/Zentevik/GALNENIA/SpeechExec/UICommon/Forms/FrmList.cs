using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
	/// <summary>
	/// A dialog that offers one choice from a list (the list box's DataSource), with OK and Cancel.
	/// </summary>
	public class FrmList : FrmBase
	{
		/// <summary>The list of choices.</summary>
		protected ListBox listBox;

		private readonly Button btnOk;
		private readonly Button btnCancel;

		/// <summary>An empty list dialog.</summary>
		public FrmList()
		{
			listBox = new ListBox { Dock = DockStyle.Fill, Name = "listBox", IntegralHeight = false };
			btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Right, Name = "btnOk" };
			btnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Right, Name = "btnCancel" };
			Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 30, Padding = new Padding(4) };
			buttons.Controls.Add(btnOk);
			buttons.Controls.Add(btnCancel);
			Controls.Add(listBox);
			Controls.Add(buttons);
			AcceptButton = btnOk;
			CancelButton = btnCancel;
			ClientSize = new System.Drawing.Size(280, 240);
			listBox.DoubleClick += (s, e) => { DialogResult = DialogResult.OK; };
		}

		/// <summary>The choices (the list box's DataSource).</summary>
		public object DataSource
		{
			get { return listBox.DataSource; }
			set { listBox.DataSource = value; }
		}

		/// <summary>The chosen item (null when none is chosen).</summary>
		public object SelectedItem
		{
			get { return listBox.SelectedItem; }
		}
	}
}
