namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Enums
{
    /// <summary>
    /// Specify the reason that the workform is finished/suspended.
    /// </summary>
    public enum FormFinishReason
    {
        /// <summary>
        /// Default value when no finish reason has been set.
        /// </summary>
        None,
        
        Finish,

        Suspend,

        Cancel,

        SendToCorrection,

    }
}
