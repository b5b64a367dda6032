/*
 * Turns a FlexNet error code from a failed proxy setup into an exception with a fixed English
 * message and a localized resource message.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    internal class FlexNetOnlineConfigurationFailedException : FlexNetBaseException
    {
        /// <summary>
        /// The error code is kept, so DetailedErrorMessage can still report its major, minor and
        /// system parts.
        /// </summary>
        internal FlexNetOnlineConfigurationFailedException(FlexNetErrorCodes error)
            : base(error, "Proxy cannot be set.", Strings.FlexNetOnlineConfugurationFailed)
        {
        }
    }
}
