using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    /// <summary>
    /// FlexNet exception indicating that short code retrieving procedure failed.
    /// </summary>
    public class FlexNetShortCodeException : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetShortCodeException class without message.
        /// </summary>
        /// <param name="error">Error code indicates cause of the exception.</param>
        internal FlexNetShortCodeException(FlexNetErrorCodes error)
            : base(error)
        {
        }
    }
}
