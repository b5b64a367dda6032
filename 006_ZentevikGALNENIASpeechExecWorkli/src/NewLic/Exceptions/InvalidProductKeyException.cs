namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions
{
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

    /// <summary>
    /// Exception indicating that product key is invalid.
    /// </summary>
    public class InvalidProductKeyException : SpeechExecLocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidProductKeyException"/> class with message and localized message.
        /// </summary>
        /// <param name="message">Message which indicates cause of the error.</param>
        /// <param name="localizedMessage">Message which indicates cause of the error in localized form.</param>
        public InvalidProductKeyException(string message, string localizedMessage)
            : base(message, localizedMessage)
        {
        }
    }
}
