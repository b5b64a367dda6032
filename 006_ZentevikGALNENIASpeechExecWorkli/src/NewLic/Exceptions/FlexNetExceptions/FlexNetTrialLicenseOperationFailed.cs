using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    /// <summary>
    /// FlexNet exception indicating that a trial ASR file operation failed.
    /// </summary>
    public class FlexNetTrialLicenseOperationFailed : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetTrialLicenseOperationFailed class.
        /// </summary>
        internal FlexNetTrialLicenseOperationFailed(FlexNetErrorCodes error)
            : base(error)
        {
        }
    }
}
