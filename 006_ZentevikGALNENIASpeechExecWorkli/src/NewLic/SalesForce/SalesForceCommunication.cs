using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model.XmlModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.SalesForce
{
    /// <summary>
    /// Talks to the registration service: sends the registration (demographics of the product
    /// information file and the product key) and downloads the service's latest registration XML
    /// (the choice lists the registration form offers) into the product information folder.
    /// </summary>
    public class SalesForceCommunication
    {
        /// <summary>Registry value (common settings, HKEY_LOCAL_MACHINE) with the address of the registration service.</summary>
        internal const string RegistrationServiceUrlValueName = "RegistrationServiceUrl";

        /// <summary>The address of the registration service when no setting names one.</summary>
        internal const string DefaultRegistrationServiceUrl = "https://registration.example/speechexec/";

        /// <summary>File name of the downloaded registration XML.</summary>
        internal const string SalesForceXmlFileName = "SalesForce.xml";

        /// <summary>
        /// The address of the registration service (ends with "/"): the registry setting, else the default.
        /// </summary>
        internal static string ServiceUrl
        {
            get
            {
                string url = CommonRegistrySettings.CommonInstance.GetRegValue(Registry.LocalMachine, RegistrationServiceUrlValueName) as string;
                if (string.IsNullOrEmpty(url))
                    url = DefaultRegistrationServiceUrl;
                return url.EndsWith("/") ? url : url + "/";
            }
        }

        /// <summary>Sends the registration in the background; a failure is only logged.</summary>
        public virtual void TrySending(ProductKey productKey)
        {
            Trace.LogEnter(nameof(SalesForceCommunication), nameof(TrySending));
            Task.Run(() => Send(productKey));
        }

        /// <summary>Downloads the latest registration XML in the background; a failure is only logged.</summary>
        public virtual void StartDownload()
        {
            Trace.LogEnter(nameof(SalesForceCommunication), nameof(StartDownload));
            Task.Run(() => Download());
        }

        /// <summary>Sends the registration now; false when the service did not take it.</summary>
        internal virtual bool Send(ProductKey productKey)
        {
            Trace.LogEnter(nameof(SalesForceCommunication), nameof(Send));
            try
            {
                var helper = new UserDemographicsHelper();
                var info = helper.ReadUserDemographicsFile();
                var record = new RegistrationRecord
                {
                    ProductKey = productKey?.Key,
                    Product = helper.ProductID,
                    AcceptAdvertisements = info.AcceptAdvertisements,
                    Fields = info.RegInfo.Select(x => new RegistrationField { Key = x.Key, Value = x.Value }).ToList()
                };
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    client.Headers[HttpRequestHeader.ContentType] = "application/xml; charset=utf-8";
                    client.UploadString(ServiceUrl + "register", "POST", record.ToXml());
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError("The registration could not be sent.", ex);
                return false;
            }
        }

        /// <summary>Downloads the registration XML now; false when it could not be had.</summary>
        internal virtual bool Download()
        {
            Trace.LogEnter(nameof(SalesForceCommunication), nameof(Download));
            try
            {
                using (var client = new WebClient())
                {
                    client.Encoding = Encoding.UTF8;
                    string xml = client.DownloadString(ServiceUrl + "registration.xml");
                    Directory.CreateDirectory(DirectoryHelper.PRODUCT_INFO_FOLDER);
                    File.WriteAllText(Path.Combine(DirectoryHelper.PRODUCT_INFO_FOLDER, SalesForceXmlFileName), xml, Encoding.UTF8);
                }
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError("The registration XML could not be downloaded.", ex);
                return false;
            }
        }
    }
}
