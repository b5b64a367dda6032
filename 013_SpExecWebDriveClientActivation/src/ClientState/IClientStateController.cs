using System;

namespace SpExec.WebDrive.Client.Activation.ClientState
{
    /// <summary>
    /// Describes member client state values. Client states are one input into the evaluation of the <see
    /// cref="AggregatedClientState"/> values.
    /// </summary>
    public enum AggregatedClientState {
        //  Never used explicitly.
        AnIndeterminateValue = 0,
        // One or more registered members are not available for use.
        Offline,
        // All registered members are available.
        Online,
        // The client has been explicitly disabled, regardless of member status. Only the client can explicitly
        // change to this state, never a member.
        Disabled,
        // The AMSL instance identified will get this value.
        Unconfigured };
        
    /// <summary>
    /// ClientState holds the current value, while the event reports only changes, so a new listener
    /// reads ClientState first.
    /// </summary>
    public interface IClientStateController
    {
        /// <summary>
        /// The event is raised when aggregated client state is changed
        /// </summary>
        event Action<ClientStateChangedEventArgs> AggregatedClientStateChanged;

        /// <summary>
        /// Gets aggregated client state.
        /// </summary>
        AggregatedClientState ClientState { get; }
    }
}
