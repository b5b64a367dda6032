using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Returns a licence to the activation server through the licensing library.
    /// </summary>
    internal class RevocationPerformer
    {
        private readonly CommonLibrary _appLibrary;

        /// <summary>A performer over the opened licensing library.</summary>
        public RevocationPerformer(CommonLibrary appLibrary)
        {
            Trace.LogEnter(nameof(RevocationPerformer), nameof(RevocationPerformer));
            _appLibrary = appLibrary;
        }

        /// <summary>Returns the licence to the server.</summary>
        public virtual void Revoke(string serverAddress, ProductLicenseSpecification licenseSpecification)
        {
            Trace.LogEnter(nameof(RevocationPerformer), nameof(Revoke), "{0}", serverAddress);
            _appLibrary.SetActivationServer(serverAddress);
            using (var activationReturn = new ActivationReturn(_appLibrary))
            {
                activationReturn.SetProductLicenseSpecification(licenseSpecification);
                activationReturn.SetFulfillmentId(licenseSpecification.GetFulfillmentId());
                activationReturn.SendActivationReturn();
            }
        }
    }
}
