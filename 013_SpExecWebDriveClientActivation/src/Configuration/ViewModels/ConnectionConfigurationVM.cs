/*
 * Maps the WebDrive proxy settings in a DSAPPSETTINGS model to bindable properties and back. The
 * constructor keeps the model and calls Load. Load reads each setting by key with a default,
 * decrypts the stored password, and pushes the values through the property setters, so change
 * notifications and validation already run during construction. Each setter raises its change
 * event only when the value differs. The address, port and user name setters then rerun their
 * validators, which record or clear an error under the property's name, and CustomProxyServer and
 * UseProxyServerAuthentication rerun the validators that depend on them. Save writes the current
 * values back to the same keys, encrypting a non-empty password.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using SpExec.Core.UI.Wpf.Mvvm.Validation;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Properties;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels
{
    public class ConnectionConfigurationVM : ValidationObservableObject
    {
        /// <summary>
        /// The model whose APPSETTINGS Load reads and Save writes; the property setters change only
        /// this object's fields, so values reach the model only when Save is called.
        /// </summary>
        private DSAPPSETTINGS _Model;

        public ConnectionConfigurationVM(DSAPPSETTINGS model)
        {
            Trace.LogEnter("ConnectionConfigurationVM", "ConnectionConfigurationVM");

            _Model = model;

            // Load runs here so the properties hold stored values as soon as the object exists; an
            // unknown stored proxy type therefore makes the constructor throw.
            Load();
        }

        #region private methods
        private void Load()
        {
            Trace.LogEnter("ConnectionConfigurationVM", "Load");

            // The type is stored as an integer and defaults to UseDefaultProxy when the setting is absent.
            var proxyServerType = (WebDriveConnectionProxyType)_Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyType", (int)WebDriveConnectionProxyType.UseDefaultProxy);
            // Only the flag matching the stored type is set; the other keeps its field default of
            // false.
            switch (proxyServerType)
            {
                case WebDriveConnectionProxyType.UseDefaultProxy:
                    UseDefaultProxyServer = true;
                    break;
                case WebDriveConnectionProxyType.CustomProxyServer:
                    // Turning this on runs the address, port and user name validators while those
                    // fields are still null, so errors may be recorded until the assignments below
                    // rerun validation.
                    CustomProxyServer = true;
                    break;
                default:
                    // Any stored value other than UseDefaultProxy or CustomProxyServer ends construction with this
                    // exception, so the screen never opens on an unknown type.
                    throw new InvalidOperationException("Unknown proxy server type in ConnectionConfigurationVM.Load");
            }

            // These assignments come after the proxy type so each validator sees the final
            // CustomProxyServer value; a null field becoming string.Empty counts as a change. For
            // example, with a custom proxy and no stored address, the address error set above is
            // recorded again here.
            ProxyServerAddress = _Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerAddress", string.Empty);
            // A stored "8080" clears the port error for a custom proxy, while an absent setting
            // gives an empty string, which fails parsing and keeps the error.
            ProxyServerPort = _Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerPort", string.Empty);
            // Read before the user name, so the user name check run by the next assignment already
            // sees the stored authentication flag.
            UseProxyServerAuthentication = _Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerUseAuthentication", false);
            ProxyServerUserName = _Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerUserName", string.Empty);
            // The password is decrypted once here; the property then holds plain text until Save
            // encrypts it again.
            ProxyServerPassword = Encryption.I.DecryptString(_Model.APPSETTINGS.GetSettingValue("WebDrive_ProxyServerPassword", string.Empty));
        }

        /// <summary>
        /// Writes every property to the key Load reads it from, taking the current values as they
        /// are without consulting the recorded validation errors.
        /// </summary>
        public virtual void Save()
        {
            Trace.LogEnter("ConnectionConfigurationVM", "Save");

            // The stored type depends only on UseDefaultProxyServer, so if both flags are false it
            // is saved as CustomProxyServer.
            var proxyServerType = UseDefaultProxyServer ? WebDriveConnectionProxyType.UseDefaultProxy : WebDriveConnectionProxyType.CustomProxyServer;
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyType", (int)proxyServerType); }
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerAddress", ProxyServerAddress); }
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerPort", ProxyServerPort); }
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerUseAuthentication", UseProxyServerAuthentication); }
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerUserName", ProxyServerUserName); }
            { _Model.APPSETTINGS.SetSettingValue("WebDrive_ProxyServerPassword", string.IsNullOrEmpty(ProxyServerPassword) ? string.Empty : Encryption.I.EncryptString(ProxyServerPassword)); }
        }
        #endregion

        #region UseDefaultProxyServer
        /// <summary>
        /// UseDefaultProxyServer property.
        /// </summary>
        private bool _UseDefaultProxyServer;

        /// <summary>
        /// Identifies the UseDefaultProxyServer property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _UseDefaultProxyServerChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.UseDefaultProxyServer);

        /// <summary>
        /// Gets or sets the flag whether we use the default proxy server
        /// </summary>
        public virtual bool UseDefaultProxyServer
        {
            get { return _UseDefaultProxyServer; }
            set
            {
                // The equality check stops repeated assignments from raising change events; this
                // setter runs no validator, because only CustomProxyServer gates the address, port
                // and user name rules.
                if (_UseDefaultProxyServer != value)
                {
                    _UseDefaultProxyServer = value;
                    // The cached args avoid building a new PropertyChangedEventArgs on each
                    // change, and their PropertyName is also the key the validators pass to
                    // SetError and ClearError.
                    RaisePropertyChanged(_UseDefaultProxyServerChangedArgs);
                }
            }
        }
        #endregion

        #region CustomProxyServer
        /// <summary>
        /// CustomProxyServer property.
        /// </summary>
        private bool _CustomProxyServer;

        /// <summary>
        /// Identifies the CustomProxyServer property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _CustomProxyServerChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.CustomProxyServer);

        /// <summary>
        /// Gets or sets the flag whether we use the custom proxy server
        /// </summary>
        public virtual bool CustomProxyServer
        {
            get { return _CustomProxyServer; }
            set
            {
                // Address, port and user name rules all depend on this flag, so toggling it
                // rechecks all three: turning it off clears their errors, and turning it on may
                // record errors for empty or bad values.
                if (_CustomProxyServer != value)
                {
                    _CustomProxyServer = value;
                    RaisePropertyChanged(_CustomProxyServerChangedArgs);
                    ValidateProxyServerAddress();
                    ValidateProxyServerPort();
                    ValidateProxyServerUserName();
                }
            }
        }
        #endregion

        #region ProxyServerAddress
        /// <summary>
        /// ProxyServerAddress property.
        /// </summary>
        private string _ProxyServerAddress;

        /// <summary>
        /// Identifies the ProxyServerAddress property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ProxyServerAddressChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.ProxyServerAddress);

        /// <summary>
        /// Gets or sets the Proxy server address
        /// </summary>
        public virtual string ProxyServerAddress
        {
            get { return _ProxyServerAddress; }
            set
            {
                // String inequality compares by value, so null and an empty string count as
                // different and the change from one to the other raises the event.
                if (_ProxyServerAddress != value)
                {
                    _ProxyServerAddress = value;
                    RaisePropertyChanged(_ProxyServerAddressChangedArgs);
                    ValidateProxyServerAddress();
                }
            }
        }

        /// <summary>
        /// Only presence is checked: with a custom proxy, any non-empty text, even a single space,
        /// clears the error, while null or empty records it.
        /// </summary>
        private void ValidateProxyServerAddress()
        {
            if (!CustomProxyServer)
            {
                ClearError(_ProxyServerAddressChangedArgs.PropertyName);
                return;
            }

            if (string.IsNullOrEmpty(ProxyServerAddress))
            {
                SetError(_ProxyServerAddressChangedArgs.PropertyName, Resources.WebDriveConfiguration_ConnectionPage_ServerAddressError);
                return;
            }

            ClearError(_ProxyServerAddressChangedArgs.PropertyName);
        }
        #endregion

        #region ProxyServerPort
        /// <summary>
        /// ProxyServerPort property.
        /// </summary>
        private string _ProxyServerPort;

        /// <summary>
        /// Identifies the ProxyServerPort property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ProxyServerPortChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.ProxyServerPort);

        /// <summary>
        /// Gets or sets the Proxy server port
        /// </summary>
        public virtual string ProxyServerPort
        {
            get { return _ProxyServerPort; }
            set
            {
                if (_ProxyServerPort != value)
                {
                    _ProxyServerPort = value;
                    RaisePropertyChanged(_ProxyServerPortChangedArgs);
                    ValidateProxyServerPort();
                }
            }
        }

        /// <summary>
        /// Applies only with a custom proxy; otherwise any earlier port error is cleared.
        /// </summary>
        private void ValidateProxyServerPort()
        {
            if (!CustomProxyServer)
            {
                ClearError(_ProxyServerPortChangedArgs.PropertyName);
                return;
            }

            int port;
            // Int32.TryParse with its default styles accepts surrounding white space and a leading
            // sign, so " 80" and "+80" pass; "0", "65536", "abc", null or an empty string record
            // the error, keeping the port within 1 to 65535.
            if (!Int32.TryParse(ProxyServerPort, out port)
            || port < 1 || port > 65535)
            {
                SetError(_ProxyServerPortChangedArgs.PropertyName, Resources.WebDriveConfiguration_ConnectionPage_PortNumberError);
                return;
            }

            ClearError(_ProxyServerPortChangedArgs.PropertyName);
        }
        #endregion

        #region UseProxyServerAuthentication
        /// <summary>
        /// UseProxyServerAuthentication property.
        /// </summary>
        private bool _UseProxyServerAuthentication;

        /// <summary>
        /// Identifies the UseProxyServerAuthentication property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _UseProxyServerAuthenticationChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.UseProxyServerAuthentication);

        /// <summary>
        /// Gets or sets the flag whether proxy server requires the authentication
        /// </summary>
        public virtual bool UseProxyServerAuthentication
        {
            get { return _UseProxyServerAuthentication; }
            set
            {
                if (_UseProxyServerAuthentication != value)
                {
                    _UseProxyServerAuthentication = value;
                    RaisePropertyChanged(_UseProxyServerAuthenticationChangedArgs);
                    // The user name is required only when authentication is on, so changing this
                    // flag rechecks it.
                    ValidateProxyServerUserName();
                }
            }
        }
        #endregion

        #region ProxyServerUserName
        /// <summary>
        /// ProxyServerUserName property.
        /// </summary>
        private string _ProxyServerUserName;

        /// <summary>
        /// Identifies the ProxyServerUserName property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ProxyServerUserNameChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.ProxyServerUserName);

        /// <summary>
        /// Gets or sets the Proxy server user name
        /// </summary>
        public virtual string ProxyServerUserName
        {
            get { return _ProxyServerUserName; }
            set
            {
                if (_ProxyServerUserName != value)
                {
                    _ProxyServerUserName = value;
                    RaisePropertyChanged(_ProxyServerUserNameChangedArgs);
                    ValidateProxyServerUserName();
                }
            }
        }

        /// <summary>
        /// Demands a non-empty user name only when both a custom proxy and authentication are
        /// chosen, and clears the error in every other combination. Example: custom proxy on,
        /// authentication on, name "" records the error; switching authentication off then clears
        /// it.
        /// </summary>
        private void ValidateProxyServerUserName()
        {
            if (!CustomProxyServer || !UseProxyServerAuthentication)
            {
                ClearError(_ProxyServerUserNameChangedArgs.PropertyName);
                return;
            }

            if (string.IsNullOrEmpty(ProxyServerUserName))
            {
                SetError(_ProxyServerUserNameChangedArgs.PropertyName, Resources.WebDriveConfiguration_ConnectionPage_UserNameError);
                return;
            }

            ClearError(_ProxyServerUserNameChangedArgs.PropertyName);
        }
        #endregion

        #region ProxyServerPassword
        /// <summary>
        /// ProxyServerPassword property.
        /// </summary>
        private string _ProxyServerPassword;

        /// <summary>
        /// Identifies the ProxyServerPassword property changed arguments.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ProxyServerPasswordChangedArgs = CreateArgs<ConnectionConfigurationVM>(o => o.ProxyServerPassword);

        /// <summary>
        /// Gets or sets the Proxy server password
        /// </summary>
        public virtual string ProxyServerPassword
        {
            get { return _ProxyServerPassword; }
            set
            {
                // The password has no validator, so this setter only raises the change event; Save
                // encrypts whatever value is held here.
                if (_ProxyServerPassword != value)
                {
                    _ProxyServerPassword = value;
                    RaisePropertyChanged(_ProxyServerPasswordChangedArgs);
                }
            }
        }
        #endregion
    }
}
