namespace SpExec.WebDrive.LocalCache.Model
{
    /// <summary>
    /// Priority of an item in the upload queue (stored as a byte).
    /// </summary>
    public enum UploadPriority : byte
    {
        /// <summary>
        /// Priority of a dictation queued after recording or transcribing.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Priority of a dictation queued by an upload operation.
        /// </summary>
        Normal = 1,

        /// <summary>
        /// Priority of a dictation whose document was attached or detached.
        /// </summary>
        Medium = 2,

        /// <summary>
        /// Priority of a renamed dictation.
        /// </summary>
        High = 3
    }
}
