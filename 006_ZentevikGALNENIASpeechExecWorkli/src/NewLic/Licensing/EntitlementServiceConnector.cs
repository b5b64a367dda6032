using System;
using System.Globalization;
using System.Net;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    /// <summary>
    /// Asks the entitlement service of the activation server how many activations a product key
    /// has left.
    /// </summary>
    public class EntitlementServiceConnector
    {
        /// <summary>The entitlement service; the answer is the number of activations left as plain text.</summary>
        internal const string EntitlementServiceAddress = "http://activation.example/flexnet/services/EntitlementService/remaining";

        /// <summary>
        /// The number of activations the key has left; throws when the service can't be reached
        /// or gives no number.
        /// </summary>
        public virtual int QueryActivatableItems(ProductKey productKey)
        {
            Trace.LogEnter(nameof(EntitlementServiceConnector), nameof(QueryActivatableItems));
            using (var client = new WebClient())
            {
                string answer = client.DownloadString(EntitlementServiceAddress + "?activationId=" + Uri.EscapeDataString(productKey.Key));
                return int.Parse(answer.Trim(), CultureInfo.InvariantCulture);
            }
        }
    }
}
