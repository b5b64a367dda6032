using SpExec.WebDrive.Client.Activation.ClientSettings;
namespace SpExec.WebDrive.Client.Activation.ClientState
{
    /// <summary>
    /// Passes web drive client state in that moment change a event raised.
    /// </summary>
    public class ClientStateChangedEventArgs
    {
        /// <summary>
        /// Represents client state like retreving settings data from server, working in offline mode, etc.
        /// </summary>
        public AggregatedClientState ClientState { get; private set; }

        /// <summary>
        /// Represents client settings at the time when web drive state change event was raised
        /// </summary>
        public DSAPPSETTINGS ClientSettings { get; private set; }

        /// <summary>
        /// Ctor of ClientStateChangedEventArgs class.
        /// </summary>
        /// <param name="clientState">web drive client state</param>
        /// <param name="clientSettings">client settings</param>
        public ClientStateChangedEventArgs(AggregatedClientState clientState, DSAPPSETTINGS clientSettings)
        {
            // Both arguments are stored as passed, without a null check or copy, so the data set
            // given here is shared with the caller.
            ClientState = clientState;
            ClientSettings = clientSettings;
        }
    }
}
