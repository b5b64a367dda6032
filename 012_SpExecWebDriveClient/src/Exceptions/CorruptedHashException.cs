/*
 * A distinct localized exception type that passes a plain message and a localized message to its
 * base and adds no members of its own.
 */
namespace SpExec.WebDrive.Client.Exceptions
{
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

    public class CorruptedHashException : SpeechExecLocalizedException
    {
        public CorruptedHashException(string message, string localizedMessage)
            : base(message, localizedMessage)
        {
        }
    }
}
