using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources
{
    /// <summary>
    /// Texts looked up in Strings.resx.
    /// </summary>
    public class Strings
    {
        private static ResourceManager resourceMan;

        /// <summary>
        /// The resource manager of these texts.
        /// </summary>
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to The licensing handle could not be closed.
        /// </summary>
        public static string CloseHandleFailed
        {
            get { return ResourceManager.GetString("CloseHandleFailed", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The connection to the activation server failed. Please check your internet connection and proxy settings.
        /// </summary>
        public static string ErrorConnectionFailedToOperationServer
        {
            get { return ResourceManager.GetString("ErrorConnectionFailedToOperationServer", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The license information could not be retrieved.
        /// </summary>
        public static string ErrorCouldNotRetrieveLicenseInfo
        {
            get { return ResourceManager.GetString("ErrorCouldNotRetrieveLicenseInfo", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The activation server reported an error: {0}
        /// </summary>
        public static string ErrorInActivationServer
        {
            get { return ResourceManager.GetString("ErrorInActivationServer", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The product key is not valid for this product.
        /// </summary>
        public static string ErrorIncorrectProductKeyForActivation
        {
            get { return ResourceManager.GetString("ErrorIncorrectProductKeyForActivation", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The product key stored for this product is not valid. Please enter a valid product key.
        /// </summary>
        public static string ErrorInvalidKeyFoundAtStartup
        {
            get { return ResourceManager.GetString("ErrorInvalidKeyFoundAtStartup", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing service was not found. Please reinstall the product.
        /// </summary>
        public static string ErrorLicensingServiceNotFound
        {
            get { return ResourceManager.GetString("ErrorLicensingServiceNotFound", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to No license is available for activation with this product key.
        /// </summary>
        public static string ErrorNoLicenseAvailableForActivation
        {
            get { return ResourceManager.GetString("ErrorNoLicenseAvailableForActivation", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Unknown licensing error ({0}).
        /// </summary>
        public static string ErrorUnknownErrorCode
        {
            get { return ResourceManager.GetString("ErrorUnknownErrorCode", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The connection settings for the activation server could not be set.
        /// </summary>
        public static string FlexNetOnlineConfugurationFailed
        {
            get { return ResourceManager.GetString("FlexNetOnlineConfugurationFailed", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Dictate
        /// </summary>
        public static string ProductName_SDBI
        {
            get { return ResourceManager.GetString("ProductName_SDBI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Transcribe
        /// </summary>
        public static string ProductName_STBI
        {
            get { return ResourceManager.GetString("ProductName_STBI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate
        /// </summary>
        public static string ProductName_PDBI
        {
            get { return ResourceManager.GetString("ProductName_PDBI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe
        /// </summary>
        public static string ProductName_PTBI
        {
            get { return ResourceManager.GetString("ProductName_PTBI", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate speech recognition
        /// </summary>
        public static string ProductName_PDSR
        {
            get { return ResourceManager.GetString("ProductName_PDSR", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe speech recognition
        /// </summary>
        public static string ProductName_PTSR
        {
            get { return ResourceManager.GetString("ProductName_PTSR", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate with speech recognition
        /// </summary>
        public static string ProductName_PDCO
        {
            get { return ResourceManager.GetString("ProductName_PDCO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe with speech recognition
        /// </summary>
        public static string ProductName_PTCO
        {
            get { return ResourceManager.GetString("ProductName_PTCO", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate with speech recognition
        /// </summary>
        public static string ProductName_PDDR
        {
            get { return ResourceManager.GetString("ProductName_PDDR", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe with speech recognition
        /// </summary>
        public static string ProductName_PTDR
        {
            get { return ResourceManager.GetString("ProductName_PTDR", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate
        /// </summary>
        public static string ProductName_PDUB
        {
            get { return ResourceManager.GetString("ProductName_PDUB", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Dictate with speech recognition
        /// </summary>
        public static string ProductName_PDUS
        {
            get { return ResourceManager.GetString("ProductName_PDUS", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe
        /// </summary>
        public static string ProductName_PTUB
        {
            get { return ResourceManager.GetString("ProductName_PTUB", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Pro Transcribe with speech recognition
        /// </summary>
        public static string ProductName_PTUS
        {
            get { return ResourceManager.GetString("ProductName_PTUS", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Not activated
        /// </summary>
        public static string StateNonExisting
        {
            get { return ResourceManager.GetString("StateNonExisting", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Activated
        /// </summary>
        public static string StateActivated
        {
            get { return ResourceManager.GetString("StateActivated", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Demo
        /// </summary>
        public static string StateDemo
        {
            get { return ResourceManager.GetString("StateDemo", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Trial
        /// </summary>
        public static string StateTrial
        {
            get { return ResourceManager.GetString("StateTrial", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Expired
        /// </summary>
        public static string StateExpired
        {
            get { return ResourceManager.GetString("StateExpired", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Activation pending
        /// </summary>
        public static string StateActivationPending
        {
            get { return ResourceManager.GetString("StateActivationPending", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Not found
        /// </summary>
        public static string StateNotFound
        {
            get { return ResourceManager.GetString("StateNotFound", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Activating {0}...
        /// </summary>
        public static string TextActivatingProduct
        {
            get { return ResourceManager.GetString("TextActivatingProduct", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Activation short code:
        /// </summary>
        public static string TextActivationShortCode
        {
            get { return ResourceManager.GetString("TextActivationShortCode", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Only one activation is left for this product key.
        /// </summary>
        public static string TextEmergencyLicenseInfo
        {
            get { return ResourceManager.GetString("TextEmergencyLicenseInfo", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Expiration date:
        /// </summary>
        public static string TextExpirationDate
        {
            get { return ResourceManager.GetString("TextExpirationDate", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to {0}
        /// </summary>
        public static string TextFlexNetErrorDetails
        {
            get { return ResourceManager.GetString("TextFlexNetErrorDetails", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Fulfillment ID:
        /// </summary>
        public static string TextFulfillmentId
        {
            get { return ResourceManager.GetString("TextFulfillmentId", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to No more activations are available for this product key.
        /// </summary>
        public static string TextNoMoreActivationsAvailable
        {
            get { return ResourceManager.GetString("TextNoMoreActivationsAvailable", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The product has been activated.
        /// </summary>
        public static string TextProductActivated
        {
            get { return ResourceManager.GetString("TextProductActivated", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Product key:
        /// </summary>
        public static string TextProductKey
        {
            get { return ResourceManager.GetString("TextProductKey", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Product name:
        /// </summary>
        public static string TextProductName
        {
            get { return ResourceManager.GetString("TextProductName", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The license has been returned.
        /// </summary>
        public static string TextProductRevoked
        {
            get { return ResourceManager.GetString("TextProductRevoked", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Returning the license of {0}...
        /// </summary>
        public static string TextRevokingProduct
        {
            get { return ResourceManager.GetString("TextRevokingProduct", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Speech recognition can be switched on in the settings.
        /// </summary>
        public static string TextSREnableLocation
        {
            get { return ResourceManager.GetString("TextSREnableLocation", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to State:
        /// </summary>
        public static string TextState
        {
            get { return ResourceManager.GetString("TextState", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Time mismatch
        /// </summary>
        public static string TextTimeMismatch
        {
            get { return ResourceManager.GetString("TextTimeMismatch", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Product activated
        /// </summary>
        public static string TitleProductActivated
        {
            get { return ResourceManager.GetString("TitleProductActivated", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The product key could not be saved.
        /// </summary>
        public static string ErrorProductKeyNotSaved
        {
            get { return ResourceManager.GetString("ErrorProductKeyNotSaved", Culture); }
        }
    }
}
