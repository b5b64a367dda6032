namespace SpeechExecLogTool.Forms.TemplateForms
{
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

        public void CopyGridTemplate(Infragistics.Win.UltraWinGrid.UltraGrid dest)
        {
            dest.DisplayLayout.CopyFrom(m_griLayout);
            dest.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
        }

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
