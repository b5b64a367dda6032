using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    /// <summary>
    /// FlexNet Exception indicating that closing activation handle has failed.
    /// </summary>
    public class FlexNetCloseHandleFailedException : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetCloseHandleFailedException class.
        /// </summary>
        internal FlexNetCloseHandleFailedException()
            : base(FlexNetErrorCodes.Empty, "Failed to close activation handle.", Strings.CloseHandleFailed)
        {
        }
    }
}
