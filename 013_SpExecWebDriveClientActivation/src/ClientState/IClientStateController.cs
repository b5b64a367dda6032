using System;

namespace SpExec.WebDrive.Client.Activation.ClientState
{
    /// <summary>
    /// What the cloud drive client can do now, from its connection and its settings.
    /// </summary>
    public enum AggregatedClientState {
        // Not evaluated yet: no settings loaded.
        Unknown = 0,
        // The cloud drive is switched off or not configured: the client works locally.
        NoConnectionAvailable,
        // Configured and online, but the account's folders are not there yet: only transcriptions
        // can be fetched.
        ConnectionAvailable,
        // Configured, but the service cannot be reached: work is queued until it can.
        ConnectionProblem,
        // Configured, online and the account's folders known: everything works.
        FullFunctionality };
        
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
