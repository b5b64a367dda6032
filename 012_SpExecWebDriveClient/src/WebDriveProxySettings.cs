namespace SpExec.WebDrive.Client
{
    #region using

    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.WebDriveServer;

    #endregion

    /// <summary>
    /// Holds the proxy settings used for the web drive connection.
    /// </summary>
    public class WebDriveProxySettings
    {
        #region Constructor

        /// <summary>
        /// Creates web drive proxy settings without parameters
        /// </summary>
        public WebDriveProxySettings()
        {
        }

        /// <summary>
        /// Create web drive proxy settings with control values
        /// </summary>
        /// <param name="proxyType">Proxy type for the connection </param>
        /// <param name="proxyServerAddress">IP address of the proxy server</param>
        /// <param name="proxyServerPort">Port number of the proxy server</param>
        /// <param name="proxyServerUseAuthentication">User authentication required or not</param>
        /// <param name="proxyServerUserName">User name to be used in proxy server authentication (username@domain)</param>
        /// <param name="proxyServerPassword">Password string</param>
        public WebDriveProxySettings(WebDriveConnectionProxyType proxyType, string proxyServerAddress, string proxyServerPort,
            bool proxyServerUseAuthentication, string proxyServerUserName, string proxyServerPassword)
        {
            // Values are stored as given, with no checks, and the port stays a string. The
            // parameterless constructor leaves the strings null and the flag false.
            this.ProxyType = proxyType;
            this.ProxyServerAddress = proxyServerAddress;
            this.ProxyServerPort = proxyServerPort;
            this.ProxyServerUseAuthentication = proxyServerUseAuthentication;
            this.ProxyServerUserName = proxyServerUserName;
            // The password is the only setting that can still be changed after construction; all
            // the others are fixed once this constructor has run.
            this.ProxyServerPassword = proxyServerPassword;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Proxy server type
        /// </summary>
        public WebDriveConnectionProxyType ProxyType { get; private set; }

        /// <summary>
        /// Server IP address
        /// </summary>
        public string ProxyServerAddress { get; private set; }

        /// <summary>
        /// Server port
        /// </summary>
        public string ProxyServerPort { get; private set; }

        /// <summary>
        /// If user authentication is required, boolean value.
        /// </summary>
        public bool ProxyServerUseAuthentication { get; private set; }

        /// <summary>
        /// User name for proxy server
        /// </summary>
        public string ProxyServerUserName { get; private set; }

        /// <summary>
        /// Password for user name
        /// </summary>
        public string ProxyServerPassword { get; set; }

        #endregion
    }
}
