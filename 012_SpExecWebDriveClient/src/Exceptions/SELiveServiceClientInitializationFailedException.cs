/*
 * A localized exception that also records a subscription id and a client version string, along
 * with the plain and localized messages and an optional inner exception. Both extra values are set
 * only in the constructor and are read-only to other code.
 */
namespace SpExec.WebDrive.Client.Exceptions
{
    using System;
    using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

    public class SELiveServiceClientInitializationFailedException : SpeechExecLocalizedException
    {
        /// <summary>
        /// innerException defaults to null, so callers can leave it out when no underlying
        /// exception exists.
        /// </summary>
        public SELiveServiceClientInitializationFailedException(int subscriptionId, string clientVersion, string message, string localizedMessage, Exception innerException = null)
            : base(message, localizedMessage, innerException)
        {
            this.SubscriptionId = subscriptionId;
            this.ClientVersion = clientVersion;
        }

        public int SubscriptionId { get; private set; }

        public string ClientVersion { get; private set; }
    }
}
