using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    /// <summary>
    /// FlexNet exception indicating that feature has not been activated.
    /// </summary>
    public class FlexNetFeatureMissingException : FlexNetBaseException
    {
        /// <summary>
        /// This native error code is the one recognised as the terminal services client case.
        /// </summary>
        private const int ErrorCodeTerminalServicesClientNotSupported = -103;

        internal FlexNetFeatureMissingException(FeatureName featureName)
            : base(FlexNetErrorCodes.Empty, string.Format("Checking out {0} feature has failed.", featureName))
        {
            // The constructor without a code never marks the error as a terminal services client
            // error.
            this.IsTerminalServicesClientError = false;
        }

        internal FlexNetFeatureMissingException(FeatureName featureName, int errorCode)
            : base(FlexNetErrorCodes.Empty, string.Format("Checking out {0} feature has failed.", featureName))
        {
            // Only this exact error code sets the flag; every other code leaves it false.
            this.IsTerminalServicesClientError = errorCode == ErrorCodeTerminalServicesClientNotSupported;
        }

        /// <summary>
        /// Gets a value indicating whether [is terminal services client error].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [is terminal services client error]; otherwise, <c>false</c>.
        /// </value>
        public bool IsTerminalServicesClientError { get; private set; }
    }
}
