namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    using System.Globalization;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

    /// <summary>
    /// FlexNet exception indicating that system could not be initialized.
    /// </summary>
    public class FlexNetInitializationFailedException : FlexNetBaseException
    {
        /// <summary>
        /// Initializes a new instance of the FlexNetInitializationFailedException class.
        /// </summary>
        /// <param name="error">Error code.</param>
        internal FlexNetInitializationFailedException(FlexNetErrorCodes error)
            : base(error)
        {
            // This runs after the base constructor has set ErrorCodes, so the check sees the real
            // error.
            SetProperErrorMessage();
        }

        /// <summary>
        /// Initializes a new instance of the FlexNetInitializationFailedException class.
        /// </summary>
        /// <param name="errorCode">Error code.</param>
        internal FlexNetInitializationFailedException(FlexNetInitResults errorCode)
            : base(FlexNetErrorCodes.Empty, 
            FlexNetErrorStrings.ResourceManager.GetString("FlexNetInitResult" + errorCode, new CultureInfo("en")) ?? "Unknown error code: " + errorCode,
            FlexNetErrorStrings.ResourceManager.GetString("FlexNetInitResult" + errorCode) ?? string.Format(FlexNetErrorStrings.FlexNetInitResultUnknown, errorCode))
        {
            // Here ErrorCodes is Empty, so the open-error check can only match if Empty itself
            // carries those values.
            SetProperErrorMessage();
        }

        /// <summary>
        /// Sets proper error message as description.
        /// </summary>
        private void SetProperErrorMessage()
        {         
            // Only an open error together with a missing licensing service gets the special
            // localized message.
            if (ErrorCodes.MajorError == FlexNetMajorErrors.OpenError && ErrorCodes.MinorError == FlexNetMinorErrors.LicensingServiceNotFound)
            {
                LocalizedMessage = Strings.ErrorLicensingServiceNotFound;
            }
        }
    }
}
