namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    /// <summary>
    /// The steps of recording or transcribing a cloud drive dictation.
    /// </summary>
    public enum RecordOrTranscribeDictationType
    {
        SynchronizeSource,
        CheckOut,
        FinishOrSuspend,
        FinishOrSuspendWithNewName,
        Delete,
        Cancel,
    }

    /// <summary>
    /// What is done with a dictation's attached document.
    /// </summary>
    public enum DocumentOperationType
    {
        Attach,
        Detach,
        Synchronize,
    }
}
