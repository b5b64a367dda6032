/*
 * Callback signature reporting why a form finished, as a FormFinishReason.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums;

    public delegate void FormFinished(FormFinishReason reason);
}
