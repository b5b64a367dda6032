using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Utility
{
    // easier to stub when protected method is virtual
    public class FormUtilities
    {
        /// <summary>
        /// Virtual so closing can be stubbed. A null form throws.
        /// </summary>
        public virtual void CloseForm(Form f)
        {
            Trace.LogEnter("FormUtilities", "CloseForm");
            f.Close();
        }

    }
}
