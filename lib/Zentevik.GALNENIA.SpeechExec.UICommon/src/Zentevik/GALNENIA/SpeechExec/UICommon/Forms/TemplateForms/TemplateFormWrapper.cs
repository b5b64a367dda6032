namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms.TemplateForms
{
	/// <summary>
	/// Gives every grid the product's common layout, read once from <see cref="FrmGridTemplate"/>.
	/// </summary>
	public class TemplateFormWrapper
	{
		private static TemplateFormWrapper m_Inst = null;
		private Infragistics.Win.UltraWinGrid.UltraGridLayout m_griLayout = new Infragistics.Win.UltraWinGrid.UltraGridLayout();

		private TemplateFormWrapper()
		{
			using (FrmGridTemplate frm = new FrmGridTemplate())
			{
				frm.CopyGridTemplate(m_griLayout);
			}
		}

		/// <summary>
		/// Gives <paramref name="dest"/> the common layout and flat look.
		/// </summary>
		public void CopyGridTemplate(Infragistics.Win.UltraWinGrid.UltraGrid dest)
		{
			dest.DisplayLayout.CopyFrom(m_griLayout);
			dest.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
		}

		/// <summary>
		/// The wrapper (created on first use).
		/// </summary>
		public static TemplateFormWrapper I
		{
			get
			{
				if (m_Inst == null)
				{
					m_Inst = new TemplateFormWrapper();
				}

				return m_Inst;
			}
		}
	}
}
