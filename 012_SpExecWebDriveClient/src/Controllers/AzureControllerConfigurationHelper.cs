/*
 * Builds the WCF WSHttpBinding used to reach the service. CreateBinding starts from an unsecured
 * binding and applies the timeouts and message size limits. It then applies proxy settings when
 * they are given, and last switches to transport security for https addresses. The timeout comes
 * from a per-user registry value, falls back to 120 seconds and is raised to at least 10. Each
 * step except security is virtual, so a subclass can replace it, and ref parameters pass the same
 * binding object through every step.
 */
using System;
using System.Linq;
using System.ServiceModel;
using Zentevik.GALNENIA.SpeechExec.Core;
using Microsoft.Win32;
using SpExec.WebDrive.Client.Properties;
using Trace = Zentevik.GALNENIA.SpeechExec.Trace;

namespace SpExec.WebDrive.Client.Controllers
{
    public class AzureControllerConfigurationHelper
    {
        /// <summary>
        /// Used both when the registry key or value is absent and when reading it fails.
        /// </summary>
        private const int DefaultTimeoutInSeconds = 120;
        private const int MinimumTimeoutInSeconds = 10; // Limit the value we can specify via the registry to this minimum value

        /// <summary>
        /// Constructor
        /// </summary>
        public AzureControllerConfigurationHelper()
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "AzureControllerConfigurationHelper");
        }                
        
        /// <summary>
        /// Creates Azure WSHttpBinding
        /// </summary>
        /// <param name="serverAddress">Uri used for binding</param>
        /// <param name="proxySettings">WebDriveProxySettings object</param>
        /// <returns>Constructed WSHttpBinding instance</returns>
        public virtual WSHttpBinding CreateBinding(string serverAddress, WebDriveProxySettings proxySettings)
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "CreateBinding", "{0}", serverAddress);
            WSHttpBinding binding = CreateNewBindingObject();
            ApplyBindingSettings(ref binding);
            if (proxySettings != null)
            {
                ApplyProxyBindingSettings(ref binding, proxySettings);
            }
            // Security comes last, after the proxy step; only the address scheme decides it, so an
            // http address keeps the SecurityMode.None set when the binding was created.
            ApplySecuritySettings(ref binding, serverAddress);

            return binding;
        }

        private void ApplySecuritySettings(ref WSHttpBinding binding, string serverAddress)
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "ApplySecuritySettings", "{0}", serverAddress);
            
            // Only an address starting with "https:" (any case) switches to transport security.
            if (serverAddress.Trim().StartsWith("https:", StringComparison.OrdinalIgnoreCase))
            {
                binding.Security.Mode = SecurityMode.Transport;
            }
        }

        /// <summary>
        /// Apply Proxy Binding Settings
        /// Sets the ConnectionProxySettingsType Proxy
        /// </summary>
        public virtual void ApplyProxyBindingSettings(ref WSHttpBinding binding, WebDriveProxySettings proxySettings)
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "ApplyProxyBindingSettings");

            // With UseDefaultProxy the binding keeps its proxy settings as created; only a custom
            // server changes them.
            if (proxySettings.ProxyType == WebDriveConnectionProxyType.CustomProxyServer)
            {
                string proxyServerAddress = proxySettings.ProxyServerAddress.TrimEnd(new char[] { '\\', '/' });
                if (!proxySettings.ProxyServerUseAuthentication)
                {
                    // The prefix check is case-sensitive; an address already starting with http or
                    // https keeps its scheme.
                    if (!proxyServerAddress.StartsWith("http"))
                    {
                        proxyServerAddress = "http://" + proxyServerAddress;
                    }
                    binding.ProxyAddress = new Uri(proxyServerAddress + ':' + proxySettings.ProxyServerPort);
                    binding.UseDefaultWebProxy = false;
                }
                else
                {
                    // With authentication the process-wide System.Net default proxy is replaced
                    // with one carrying the credentials, and the binding is told to use it, so
                    // other requests relying on the default proxy pick it up too.
                    System.Net.WebRequest.DefaultWebProxy = new System.Net.WebProxy(new Uri((proxyServerAddress.Contains("://") ? proxyServerAddress : "http://" + proxyServerAddress) + ':' + System.Convert.ToInt32(proxySettings.ProxyServerPort)))
                    {
                        Credentials = new System.Net.NetworkCredential(proxySettings.ProxyServerUserName, proxySettings.ProxyServerPassword)
                    };
                    binding.UseDefaultWebProxy = true;
                }
            }
            
        }

        /// <summary>
        /// Create a default binding instance
        /// </summary>
        public virtual WSHttpBinding CreateNewBindingObject()
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "CreateNewBindingObject");
            // Starts with no security and reliable sessions off; ApplySecuritySettings may raise
            // the mode later.
            WSHttpBinding binding = new WSHttpBinding(SecurityMode.None, false);
            return binding;
        }

        /// <summary>
        /// Apply generic binding properties that depends on registry value
        /// </summary>
        public virtual void ApplyBindingSettings(ref WSHttpBinding binding)
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "ApplyRegistryOverrideBindingSettings");            

            int connectionTimeoutInSeconds = GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry();
            // One registry value drives all four timeouts, e.g. a stored 5 is raised to 10 and
            // gives 10-second send, receive, close and open timeouts.
            TimeSpan connectionTimeout = new TimeSpan(0, 0, connectionTimeoutInSeconds);
            binding.SendTimeout = connectionTimeout;
            binding.ReceiveTimeout = connectionTimeout;
            binding.CloseTimeout = connectionTimeout;
            binding.OpenTimeout = connectionTimeout;
            // The default WCF MessageSize (64kb) is too low for Group fetching - it MAY be too low for some large Folders.
            binding.MaxReceivedMessageSize = 5242880;
            binding.ReaderQuotas.MaxArrayLength = 5242880;
            // The 5 MB values (5242880 bytes) set above stay as a fallback if raising the limits
            // to Int32.MaxValue throws; the error is only logged and the binding is still
            // returned.
            try
            {
                binding.MaxReceivedMessageSize = 2147483647;
                binding.ReaderQuotas.MaxArrayLength = 2147483647;                
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        /// <summary>
        /// Obtains the general connection timeout as defined in Registry or if not present a default value
        /// </summary>
        /// <returns>Connection timeout value in seconds</returns>
        public virtual int GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry()
        {
            Trace.LogEnter("AzureControllerConfigurationHelper", "GetWebDriveGeneralConnectionTimeoutSecondsFromRegistry");

            int connectionTimeoutInSeconds = DefaultTimeoutInSeconds;
            try
            {
                // Read from the current user's hive; a missing key leaves the default in place.
                using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("SOFTWARE\\Zentevik Speech\\SpeechExec\\SpeechDrive"))
                {
                    if (registryKey != null)
                    {
                        // The cast expects a DWORD; a value of another type throws
                        // InvalidCastException before assignment, which the catch logs while the
                        // default is kept.
                        connectionTimeoutInSeconds = (int)registryKey.GetValue("SpeechDriveGeneralConnectionTimeoutSeconds", DefaultTimeoutInSeconds);
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.LogError("Error when reading SELive SpeechDriveGeneralConnectionTimeoutSeconds value from Registry!", ex);
            }

            // Clamps from below only: 0 or a negative value gives 10, while large values pass
            // unchanged.
            return Math.Max(connectionTimeoutInSeconds, MinimumTimeoutInSeconds);
        }
    }
}
