/*
 * Extension methods test a RecalculateHashFileTypes flags value for the Xml, Audio or Document
 * flag, so callers can combine types with bitwise OR and still check each one separately.
 */
namespace SpExec.WebDrive.Client.Controllers
{
    public static class RecalculateHashFileTypesExtension
    {
        public static bool IsXmlNeeded(this RecalculateHashFileTypes fileTypes)
        {
            // Masking and then comparing with the flag itself gives true only when every bit of
            // that flag is set in the value.
            return (fileTypes & RecalculateHashFileTypes.Xml) == RecalculateHashFileTypes.Xml;
        }

        public static bool IsAudioNeeded(this RecalculateHashFileTypes fileTypes)
        {
            return (fileTypes & RecalculateHashFileTypes.Audio) == RecalculateHashFileTypes.Audio;
        }

        public static bool IsDocumentNeeded(this RecalculateHashFileTypes fileTypes)
        {
            return (fileTypes & RecalculateHashFileTypes.Document) == RecalculateHashFileTypes.Document;
        }
    }
}
