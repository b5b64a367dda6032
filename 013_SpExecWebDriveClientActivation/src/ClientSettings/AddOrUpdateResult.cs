namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// What merging a server folder into the local folder table did: at most one flag is set.
    /// </summary>
    public class AddOrUpdateResult
    {
        /// <summary>
        /// True when the folder was new and a row was added.
        /// </summary>
        public bool FolderAdded { get; set; }

        /// <summary>
        /// True when the folder's row existed and some value of it changed.
        /// </summary>
        public bool FolderModified { get; set; }
    }
}
