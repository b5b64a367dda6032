namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    using Licensing.Native;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

    /// <summary>
    /// FlexNet exception indicating that revocation procedure failed.
    /// </summary>
    public class FlexNetRevocationFailedException : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetRevocationFailedException class without message.
        /// </summary>
        /// <param name="error">Error code indicates cause of the exception.</param>
        internal FlexNetRevocationFailedException(FlexNetErrorCodes error)
            : base(error)
        {
            // This runs after the base constructor, so a connection failure replaces the localized
            // message the base constructor set.
            SetProperErrorMessage();
        }

        /// <summary>
        /// Initializes a new instance of the FlexNetRevocationFailedException class with detailed message.
        /// </summary>
        /// <param name="error">Error code as received from native wrapper.</param>
        /// <param name="message">Detailed description.</param>
        internal FlexNetRevocationFailedException(FlexNetErrorCodes error, string message)
            : base(error, string.Format(Strings.ErrorInActivationServer, message))
        {
            SetProperErrorMessage();
        }

        /// <summary>
        /// Sets proper error message as description.
        /// </summary>
        private void SetProperErrorMessage()
        {
            // Only connection failures are remapped; other errors keep their original localized
            // text.
            if (ErrorCodes.MajorError == FlexNetMajorErrors.ConnectionFailed)
            {
                LocalizedMessage = Strings.ErrorConnectionFailedToOperationServer;
            }
        }
    }
}
