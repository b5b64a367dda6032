using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
    /// <summary>
    /// Texts that depend on the program's product type.
    /// </summary>
    public static class WLResourcesHelper
    {
        /// <summary>The title of the program's windows, by product type.</summary>
        public static string FORM_TITLE_APP_ROLE_SPECIFIC
        {
            get
            {
                switch (UserSettController.I.CurrentProductType)
                {
                    case ProductType.PD: return "SpeechExec Pro Dictate";
                    case ProductType.PT: return "SpeechExec Pro Transcribe";
                    case ProductType.SD: return "SpeechExec Dictate";
                    default: return "SpeechExec Transcribe";
                }
            }
        }
    }
}
