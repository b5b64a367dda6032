namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions
{
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

    /// <summary>
    /// License exception: product does not meet requirements.
    /// </summary>
    public class IncorrectFeaturesInProductException : SpeechExecLocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="IncorrectFeaturesInProductException"/> class with message.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public IncorrectFeaturesInProductException(string message)
            : base(message)
        {
        }
    }
}
