/*
 * Tracks whether the web drive connection is offline or online and tells subscribers when that
 * state changes. Callers set IsOffline, which updates the single stored state and raises
 * StatusChanged only on a real transition. FolderRefreshFinished is raised only when some caller
 * invokes OnFolderRefreshFinished, which lets other components learn that a folder refresh has
 * completed.
 */
namespace SpExec.WebDrive.Client.Controllers
{
    #region Using Namespaces

    using System;

    #endregion Using Namespaces

    public class ConnectionManager : ISELiveConnectionManager
    {
        #region Private Fields

        /// <summary>
        /// The only state in this class. Both IsOffline and StatusChanged depend on it.
        /// </summary>
        private SELiveConnectionState _connectionState;

        #endregion Private Fields

        #region ISELiveConnectionManager Members

        public virtual bool IsOffline
        {
            get
            {
                return _connectionState == SELiveConnectionState.Offline;
            }

            // The bool is mapped to the enum: true becomes Offline and false becomes Online.
            // Setting true twice in a row raises StatusChanged once, because the second assignment
            // leaves the state unchanged.
            set
            {
                var originalValue = _connectionState;
                _connectionState = value ? SELiveConnectionState.Offline : SELiveConnectionState.Online;

                if (originalValue != _connectionState && StatusChanged != null)
                {
                    StatusChanged(_connectionState);
                }
            }
        }

        public virtual event Action<SELiveConnectionState> StatusChanged;

        public virtual event Action FolderRefreshFinished;

        /// <summary>
        /// Raises FolderRefreshFinished only when there is at least one subscriber, so calling it
        /// with no subscribers does nothing.
        /// </summary>
        public virtual void OnFolderRefreshFinished()
        {
            if (FolderRefreshFinished != null)
                FolderRefreshFinished();
        }

        #endregion ISELiveConnectionManager Members
    }
}
