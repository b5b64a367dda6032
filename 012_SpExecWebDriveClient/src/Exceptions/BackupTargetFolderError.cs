namespace SpExec.WebDrive.Client.Exceptions
{
    /// <summary>
    /// Why a folder cannot take a cloud drive folder backup.
    /// </summary>
    public enum BackupTargetFolderError
    {
        Unknown,
        FolderDoesNotExists,
        FolderIsNotEmpty,
        FolderIsWebDriveBackStorage,
        FolderIsNotWriteable,
    }
}
