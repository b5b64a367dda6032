using System;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Controllers;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Activation.ClientState
{
    /// <summary>
    /// Joins the connection state (online/offline) and the client settings (switched on,
    /// configured, folders known) into one <see cref="AggregatedClientState"/>, and reports each
    /// change of it with the settings of that moment.
    /// </summary>
    public class ClientStateController : IClientStateController
    {
        private readonly object _lock = new object();
        private ConnectionManager _connectionManager;
        private WebDriveSettingsController _settingsController;
        private bool _isOffline;
        private DSAPPSETTINGS _settings;

        /// <summary>
        /// Raised when the aggregated state changes.
        /// </summary>
        public event Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;

        /// <summary>
        /// The current aggregated state.
        /// </summary>
        public AggregatedClientState ClientState { get; private set; }

        /// <summary>
        /// Listens to the connection and the settings from now on and evaluates the state once
        /// from their current values. Calling it again moves the listening to the new pair.
        /// </summary>
        public virtual void Initialize(ConnectionManager connectionManager, WebDriveSettingsController settingsController)
        {
            Trace.LogEnter("ClientStateController", "Initialize");

            if (connectionManager == null)
            {
                throw new ArgumentNullException("connectionManager");
            }
            if (settingsController == null)
            {
                throw new ArgumentNullException("settingsController");
            }

            if (_connectionManager != null)
            {
                _connectionManager.StatusChanged -= OnConnectionStatusChanged;
            }
            if (_settingsController != null)
            {
                _settingsController.SELiveClientSettingsChanged -= OnSettingsChanged;
            }

            _connectionManager = connectionManager;
            _settingsController = settingsController;
            _connectionManager.StatusChanged += OnConnectionStatusChanged;
            _settingsController.SELiveClientSettingsChanged += OnSettingsChanged;

            lock (_lock)
            {
                _isOffline = connectionManager.IsOffline;
                _settings = settingsController.Settings;
            }
            Evaluate();
        }

        private void OnConnectionStatusChanged(SELiveConnectionState state)
        {
            Trace.LogEnter("ClientStateController", "OnConnectionStatusChanged", "{0}", state);
            lock (_lock)
            {
                _isOffline = state == SELiveConnectionState.Offline;
            }
            Evaluate();
        }

        private void OnSettingsChanged(SELiveClientSettingsChangedEventArgs args)
        {
            Trace.LogEnter("ClientStateController", "OnSettingsChanged");
            lock (_lock)
            {
                _settings = args.AppSettingsDS;
            }
            Evaluate();
        }

        private void Evaluate()
        {
            AggregatedClientState newState;
            DSAPPSETTINGS settings;
            lock (_lock)
            {
                settings = _settings;
                newState = GetAggregatedState(settings, _isOffline);
                if (newState == ClientState)
                {
                    return;
                }
                ClientState = newState;
            }

            Trace.LogEnter("ClientStateController", "Evaluate", "{0}", newState);
            var handler = AggregatedClientStateChanged;
            if (handler != null)
            {
                handler(new ClientStateChangedEventArgs(newState, settings));
            }
        }

        /// <summary>
        /// The state of these settings and connection: unknown without settings, no connection
        /// while the cloud drive is off or not configured, a connection problem while offline,
        /// full functionality once the account's folders are known, else a bare connection.
        /// </summary>
        protected internal static AggregatedClientState GetAggregatedState(DSAPPSETTINGS settings, bool isOffline)
        {
            if (settings == null)
            {
                return AggregatedClientState.Unknown;
            }
            var flags = new SELiveClientSettingsChangedEventArgs(settings);
            if (!flags.IsSELiveConfigured || !flags.IsSELiveAccountEnabled)
            {
                return AggregatedClientState.NoConnectionAvailable;
            }
            if (isOffline)
            {
                return AggregatedClientState.ConnectionProblem;
            }
            return settings.LIVEFOLDERS.Rows.Count > 0 ? AggregatedClientState.FullFunctionality : AggregatedClientState.ConnectionAvailable;
        }
    }
}
