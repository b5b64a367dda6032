using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms
{
	/// <summary>
	/// Never shown: holds the grid whose layout settings every grid of the product starts from.
	/// </summary>
	internal class FrmGridTemplate : Form
	{
		private Infragistics.Win.UltraWinGrid.UltraGrid griTemplate;

		/// <summary>
		/// Creates the form with its template grid.
		/// </summary>
		internal FrmGridTemplate()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Copies the template grid's layout settings into <paramref name="dest"/>.
		/// </summary>
		internal void CopyGridTemplate(Infragistics.Win.UltraWinGrid.UltraGridLayout dest)
		{
			dest.CopyFrom(griTemplate.DisplayLayout);
		}

		private void InitializeComponent()
		{
			this.griTemplate = new Infragistics.Win.UltraWinGrid.UltraGrid();
			((System.ComponentModel.ISupportInitialize)(this.griTemplate)).BeginInit();
			this.SuspendLayout();
			// 
			// griTemplate
			// 
			this.griTemplate.DisplayLayout.GroupByBox.Hidden = true;
			this.griTemplate.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.griTemplate.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
			this.griTemplate.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.griTemplate.DisplayLayout.Override.SupportDataErrorInfo = Infragistics.Win.UltraWinGrid.SupportDataErrorInfo.RowsAndCells;
			this.griTemplate.Dock = System.Windows.Forms.DockStyle.Fill;
			this.griTemplate.Name = "griTemplate";
			// 
			// FrmGridTemplate
			// 
			this.ClientSize = new System.Drawing.Size(300, 200);
			this.Controls.Add(this.griTemplate);
			this.Name = "FrmGridTemplate";
			this.ShowInTaskbar = false;
			((System.ComponentModel.ISupportInitialize)(this.griTemplate)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
