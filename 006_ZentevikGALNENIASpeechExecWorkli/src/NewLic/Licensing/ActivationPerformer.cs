using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Activates products through the licensing library: online at the activation server, or
    /// offline by short code and response code.
    /// </summary>
    internal class ActivationPerformer
    {
        private readonly CommonLibrary _appLibrary;

        /// <summary>A performer over the opened licensing library.</summary>
        public ActivationPerformer(CommonLibrary appLibrary)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(ActivationPerformer));
            _appLibrary = appLibrary;
        }

        /// <summary>
        /// Sends the activation of the product's key to the server; the customer's data (may be
        /// null) go with it as vendor data.
        /// </summary>
        public virtual void Activate(string serverAddress, ProductInfo product, CustomerInfo customerInfo)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(Activate), "{0}, {1}", serverAddress, product.Name);
            _appLibrary.SetActivationServer(serverAddress);
            using (var activation = CreateActivation())
            {
                activation.SetActivationId(product.ProductKey.Key);
                activation.SetProductId(product.Name.ToString());
                if (customerInfo != null)
                {
                    activation.SetVendorData(CustomerInfo.KeyNameFirstName, customerInfo.FirstName ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameLastName, customerInfo.LastName ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameEmailAddress, customerInfo.Email ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameCompanyName, customerInfo.CompanyName ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameFieldOfProfession, customerInfo.FieldOfProfessionCode ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameCountry, customerInfo.CountryCode ?? "");
                    activation.SetVendorData(CustomerInfo.KeyNameAllowAdvertisementBool, customerInfo.AllowAdvertisement.ToString());
                }
                activation.SendActivationRequest();
            }
        }

        /// <summary>The short code of the pending offline activation described by the file; empty when none is pending.</summary>
        public virtual string GetPendingShortCode(string shortCodeFile)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(GetPendingShortCode));
            using (var activation = CreateActivation())
                return activation.ShortCodePending(shortCodeFile);
        }

        /// <summary>Starts an offline activation: the short code for the activation website.</summary>
        public virtual string GenerateShortCode(string shortCodeFile)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(GenerateShortCode));
            using (var activation = CreateActivation())
                return activation.ShortCodeGenerate(shortCodeFile);
        }

        /// <summary>Cancels the pending offline activation.</summary>
        public virtual void CancelPendingShortCode(string shortCodeFile)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(CancelPendingShortCode));
            using (var activation = CreateActivation())
                activation.ShortCodeCancel(shortCodeFile);
        }

        /// <summary>Completes an offline activation with the response code of the website.</summary>
        public virtual void ProcessResponseCode(string responseCode)
        {
            Trace.LogEnter(nameof(ActivationPerformer), nameof(ProcessResponseCode));
            using (var activation = CreateActivation())
                activation.ProcessResponseCode(responseCode);
        }

        /// <summary>A new activation object of the library.</summary>
        protected virtual ApplicationActivation CreateActivation()
        {
            return new ApplicationActivation(_appLibrary);
        }
    }
}
