/*
 * Callback signature taking a document's RTF file path and its text.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    public delegate void EmailDocumentHandler(string rtfPath, string text);
}
