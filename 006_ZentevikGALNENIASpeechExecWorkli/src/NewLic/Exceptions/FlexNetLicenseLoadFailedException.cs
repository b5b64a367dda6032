using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions
{
    /// <summary>
    /// Exception indicating that loading license from storage failed.
    /// </summary>
    public class FlexNetLicenseLoadFailedException : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="FlexNetLicenseLoadFailedException"/> class with message.
        /// </summary>
        /// <param name="error">Error which cause exception.</param>
        internal FlexNetLicenseLoadFailedException(FlexNetErrorCodes error)
            : base(error, "Could not retrieve license information.", Strings.ErrorCouldNotRetrieveLicenseInfo)
        {
        }
    }
}
