using System.Globalization;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.RegisterLicensePages
{
    /// <summary>
    /// Texts looked up in RegisterLicensePagesResources.resx.
    /// </summary>
    public class RegisterLicensePagesResources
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
                    resourceMan = new ResourceManager("Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources.RegisterLicensePages.RegisterLicensePagesResources", typeof(RegisterLicensePagesResources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// The culture of the lookups; null means the current UI culture.
        /// </summary>
        public static CultureInfo Culture { get; set; }

        /// <summary>
        /// Looks up a localized string similar to We store the data you enter here together with your product key. It is used to manage your license activations and to give you support. With your consent we also send you news about our products. You can change or withdraw your consent at any time from the Help menu.
        /// </summary>
        public static string PrivacyAndConsent_EN
        {
            get { return ResourceManager.GetString("PrivacyAndConsent_EN", Culture); }
        }
    }
}
