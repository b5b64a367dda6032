namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// How dictations checked out for editing their properties are checked in.
    /// </summary>
    public enum EditDictationPropertiesCheckInType
    {
        ApplyChanges,
        RevertChanges,
    }

    /// <summary>
    /// The result of deleting a dictation.
    /// </summary>
    public enum DeleteResult
    {
        Success,
        FailedBecauseBeingUploaded,
        ErrorOccured,
    }

    /// <summary>
    /// The result of taking a dictation out of the upload queue before it is deleted.
    /// </summary>
    public enum DequeueForDeleteResult
    {
        NotQueued,
        Dequeued,
        CannotDequeue,
    }
}
