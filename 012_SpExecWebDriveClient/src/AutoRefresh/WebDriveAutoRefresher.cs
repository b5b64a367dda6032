using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.AutoRefresh
{
    /// <summary>
    /// Component used to Autorefresh the WebDrive Folder Content at certain Interval.
    /// </summary>
    public class WebDriveAutoRefresher
    {
        #region Fields

        /// <summary>
        /// This is a Windows Forms timer, so Tick is raised through the message loop of the thread
        /// that created it, and RefreshRequested handlers run on that thread.
        /// </summary>
        private Timer _webDriveAutoSyncTimer;
        /// <summary>
        /// Milliseconds counted since the last refresh or Reset, in whole TickInterval steps.
        /// </summary>
        private int _totalTickInterval;

        private IWebDriveAutoRefresherConfiguration _refresherConfiguration;

        #endregion

        #region Public Methods

        /// <summary>
        /// Initializes the refresher.
        /// </summary>
        /// <param name="refresherConfiguration">The configuration for the refresher.</param>
        public void Initialize(IWebDriveAutoRefresherConfiguration refresherConfiguration)
        {
            // Initialize must run before Start. After Deinitialize the timer is null, so Start
            // fails until Initialize is called again.
            Trace.LogEnter(GetType().Name, "Initialize");
            _refresherConfiguration = refresherConfiguration;
            _webDriveAutoSyncTimer = ObjectFactory.GetInstance<Timer>(false);
            _webDriveAutoSyncTimer.Interval = _refresherConfiguration.TickInterval;
            _webDriveAutoSyncTimer.Tick += _webDriveAutoSyncTimer_Tick;
            _totalTickInterval = 0;
        }

        /// <summary>
        /// Deinitializes the refresher.
        /// </summary>
        public void Deinitialize()
        {
            Trace.LogEnter(GetType().Name, "Deinitialize");

            if (_webDriveAutoSyncTimer != null && _webDriveAutoSyncTimer.Enabled)
            {
                _webDriveAutoSyncTimer.Stop();
            }

            _webDriveAutoSyncTimer = null;
        }

        /// <summary>
        /// Starts the WebDrive auto refresher.
        /// </summary>
        public void Start()
        {
            Trace.LogEnter(GetType().Name, "Start");

            _webDriveAutoSyncTimer.Start();
        }

        /// <summary>
        /// Resets the WebDrive auto refresher total tick interval.
        /// </summary>
        public void Reset()
        {
            Trace.LogEnter(GetType().Name, "Reset");

            // The next refresh then comes one full RefreshPeriod after this call, rounded up to
            // whole ticks.
            _totalTickInterval = 0;
        }

        /// <summary>
        /// Event that gets raised when a refresh is requested.
        /// </summary>
        public event Action RefreshRequested;

        #endregion

        #region Private/Protected Methods

        internal void _webDriveAutoSyncTimer_Tick(object sender, EventArgs e)
        {
            Trace.LogEnter(GetType().Name, "_webDriveAutoSyncTimer_Tick");
            CheckAndRestartTimerIfNeeded();
        }
        
        /// <summary>
        /// Stopping before the handler and restarting in finally means the next tick is measured
        /// from the end of the refresh. The timer keeps running even if a handler throws.
        /// </summary>
        internal virtual void CheckAndRestartTimerIfNeeded()
        {
            Trace.LogEnter(GetType().Name, "CheckAndRestartTimerIfNeeded");

            try
            {
                _webDriveAutoSyncTimer.Stop();
                if (_totalTickInterval < _refresherConfiguration.RefreshPeriod)
                {
                    _totalTickInterval += _refresherConfiguration.TickInterval;
                }

                // Example: TickInterval 60000 and RefreshPeriod 300000 fire a refresh on every
                // fifth tick. While refresh is disabled or has no handler, the count keeps
                // growing until it reaches RefreshPeriod, so a refresh fires on the first tick
                // after it becomes possible.
                if (_totalTickInterval >= _refresherConfiguration.RefreshPeriod && _refresherConfiguration.IsRefreshEnabled && RefreshRequested != null)
                {
                    _totalTickInterval = 0;
                    RefreshRequested();
                }
            }
            finally
            {
                Start();
            }
        }

        #endregion
    }
}
