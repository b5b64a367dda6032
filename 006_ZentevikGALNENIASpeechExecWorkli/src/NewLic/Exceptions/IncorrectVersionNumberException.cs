namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions
{
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

    /// <summary>
    /// Exception indicating that license version is incorrect.
    /// </summary>
    public class IncorrectVersionNumberException : SpeechExecLocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncorrectVersionNumberException"/> class with message.
        /// </summary>
        /// <param name="message">Message which indicates cause of the error.</param>
        public IncorrectVersionNumberException(string message)
            : base(message)
        {
        }
    }
}
