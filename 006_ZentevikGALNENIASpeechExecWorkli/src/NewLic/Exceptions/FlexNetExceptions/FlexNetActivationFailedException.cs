namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions
{
    using Licensing.Native;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
    using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;

    /// <summary>
    /// FlexNet exception indicating that activation procedure failed.
    /// </summary>
    public class FlexNetActivationFailedException : FlexNetBaseException
    {
        /// <summary>
        /// These are native system error codes seen under a rejected activation, and they select
        /// which localized message is shown.
        /// </summary>
        internal const int SystemErrorNoMoreLicenses = 15;
        internal const int SystemErrorInvalidProductKeyOrVendorData = 14;

        /// <summary>
        /// Initializes a new instance of the FlexNetActivationFailedException class without message.
        /// </summary>
        /// <param name="error">Error code as received from native wrapper.</param>
        internal FlexNetActivationFailedException(FlexNetErrorCodes error)
            : base(error)
        {
            SetProperErrorMessage();
        }

        /// <summary>
        /// Initializes a new instance of the FlexNetActivationFailedException class with detailed message.
        /// </summary>
        /// <param name="error">Error code as received from native wrapper.</param>
        /// <param name="message">Detailed description.</param>
        internal FlexNetActivationFailedException(FlexNetErrorCodes error, string message)
            : base(error, string.Format(Strings.ErrorInActivationServer, message))
        {
            SetProperErrorMessage();
        }

        /// <summary>
        /// Sets proper error message as description.
        /// </summary>
        private void SetProperErrorMessage()
        {
            string localizedMessage = string.Empty;
            // A localized message is only replaced for recognised cases; any other error keeps the
            // message set by the base constructor.
            if (ErrorCodes.MajorError == FlexNetMajorErrors.ConnectionFailed)
            {
                localizedMessage = Strings.ErrorConnectionFailedToOperationServer;
            }
            else if ((ErrorCodes.MajorError == FlexNetMajorErrors.OperationsError) && (ErrorCodes.MinorError == FlexNetMinorErrors.ActivationInfoRejected))
            {
                // The system error is only looked at when the major error is an operations error
                // and the minor error is a rejected activation.
                if (ErrorCodes.SystemError == SystemErrorNoMoreLicenses)
                {
                    localizedMessage = Strings.ErrorNoLicenseAvailableForActivation;
                }
                else if (ErrorCodes.SystemError == SystemErrorInvalidProductKeyOrVendorData)
                {
                    localizedMessage = Strings.ErrorIncorrectProductKeyForActivation;
                }
            }

            if (!string.IsNullOrEmpty(localizedMessage))
            {
                LocalizedMessage = localizedMessage;
            }
        }
    }
}
