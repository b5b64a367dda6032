using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources
{
    /// <summary>
    /// Texts looked up in FlexNetErrorStrings.resx.
    /// </summary>
    public class FlexNetErrorStrings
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
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.FlexNetErrorStrings", typeof(FlexNetErrorStrings).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to The licensing library could not be initialized (result {0}).
        /// </summary>
        public static string FlexNetInitResultUnknown
        {
            get { return ResourceManager.GetString("FlexNetInitResultUnknown", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing library was not found.
        /// </summary>
        public static string FlexNetInitResultLibraryNotFound
        {
            get { return ResourceManager.GetString("FlexNetInitResultLibraryNotFound", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing service is not available.
        /// </summary>
        public static string FlexNetInitResultServiceNotAvailable
        {
            get { return ResourceManager.GetString("FlexNetInitResultServiceNotAvailable", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing library has the wrong version.
        /// </summary>
        public static string FlexNetInitResultVersionMismatch
        {
            get { return ResourceManager.GetString("FlexNetInitResultVersionMismatch", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to Access to the licensing library was denied.
        /// </summary>
        public static string FlexNetInitResultAccessDenied
        {
            get { return ResourceManager.GetString("FlexNetInitResultAccessDenied", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing library is not initialized.
        /// </summary>
        public static string FlexNetErrorsNotInitialized
        {
            get { return ResourceManager.GetString("FlexNetErrorsNotInitialized", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing system could not be opened.
        /// </summary>
        public static string FlexNetErrorsOpenError
        {
            get { return ResourceManager.GetString("FlexNetErrorsOpenError", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to A licensing call got an invalid parameter.
        /// </summary>
        public static string FlexNetErrorsInvalidParameter
        {
            get { return ResourceManager.GetString("FlexNetErrorsInvalidParameter", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to There is not enough memory for the licensing system.
        /// </summary>
        public static string FlexNetErrorsMemoryError
        {
            get { return ResourceManager.GetString("FlexNetErrorsMemoryError", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The licensing operation failed.
        /// </summary>
        public static string FlexNetErrorsOperationsError
        {
            get { return ResourceManager.GetString("FlexNetErrorsOperationsError", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The connection to the activation server failed.
        /// </summary>
        public static string FlexNetErrorsConnectionFailed
        {
            get { return ResourceManager.GetString("FlexNetErrorsConnectionFailed", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The license storage could not be accessed.
        /// </summary>
        public static string FlexNetErrorsTrustedStorageError
        {
            get { return ResourceManager.GetString("FlexNetErrorsTrustedStorageError", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The activation server reported an error.
        /// </summary>
        public static string FlexNetErrorsServerError
        {
            get { return ResourceManager.GetString("FlexNetErrorsServerError", Culture); }
        }

        /// <summary>
        /// Looks up a localized string similar to The activation code could not be processed.
        /// </summary>
        public static string FlexNetErrorsShortCodeError
        {
            get { return ResourceManager.GetString("FlexNetErrorsShortCodeError", Culture); }
        }
    }
}
