namespace SpExec.WebDrive.Client.ErrorHandling
{
    /// <summary>
    /// How a conflict between the local and the server version of a dictation is resolved.
    /// </summary>
    public enum DictationConflictResolveType
    {
        SaveAsNewDictation,
        TakeServerVersion,
        ExportDictationLocally,
    }
}
