namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    using System.Globalization;
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

    /// <summary>
    /// Base class for FlexNet exceptions.
    /// Provides me to read FlexNet error code from the object.
    /// </summary>
    public abstract class FlexNetBaseException : SpeechExecLocalizedException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetBaseException class.
        /// </summary>
        /// <param name="error">Error code.</param>
        internal FlexNetBaseException(FlexNetErrorCodes error)
            : this(
                  error,
                  FlexNetErrorStrings.ResourceManager.GetString("FlexNetErrors" + error.MajorError, new CultureInfo("en")) ?? "Unknown error code: " + error,
                  FlexNetErrorStrings.ResourceManager.GetString("FlexNetErrors" + error.MajorError) ?? string.Format(Strings.ErrorUnknownErrorCode, error))
        {
        }

        /// <summary>
        /// Initializes a new instance of the FlexNetBaseException class.
        /// </summary>
        /// <param name="error">Error code.</param>
        /// <param name="message">Message which desribes error.</param>
        internal FlexNetBaseException(FlexNetErrorCodes error, string message)
            : this(error, message, message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the FlexNetBaseException class.
        /// </summary>
        /// <param name="error">Error code.</param>
        /// <param name="message">Message which desribes error.</param>
        /// <param name="localizedMessage">Localized message which describes error.</param>
        internal FlexNetBaseException(FlexNetErrorCodes error, string message, string localizedMessage)
            : base(message, localizedMessage)
        {
            // The full error code is kept so DetailedErrorMessage can show the major, minor and
            // system parts.
            this.ErrorCodes = error;
        }

        /// <summary>
        /// Gets reason for exception.
        /// </summary>
        public FlexNetErrorCodes ErrorCodes { get; private set; }

        /// <summary>
        /// Gets detailed description of exception.
        /// </summary>
        public string DetailedErrorMessage
        {
            get
            {
                // This uses the current LocalizedMessage, which a derived class may already have
                // replaced.
                return string.Format(Strings.TextFlexNetErrorDetails, this.LocalizedMessage, this.ErrorCodes.MajorError, this.ErrorCodes.MinorError, this.ErrorCodes.SystemError);
            }
        }
    }
}
