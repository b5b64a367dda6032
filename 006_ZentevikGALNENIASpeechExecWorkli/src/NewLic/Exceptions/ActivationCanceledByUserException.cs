namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions
{
    /// <summary>
    /// Licensing exception: user do not want to activate expired product.
    /// </summary>
    public class ActivationCanceledByUserException : Zentevik.GALNENIA.SpeechExec.Core.Exceptions.SpeechExecBaseException
    {
        /// <summary>
        /// Initializes a new instance of the "ActivationCanceledByUserException" class with message.
        /// </summary>
        public ActivationCanceledByUserException()
            : base("Product has expired, but user do not want to activate.")
        {
        }
    }
}
