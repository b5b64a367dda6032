using System;
using Zentevik.GALNENIA.SpeechExec.Correction;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction
{
    /// <summary>
    /// Exception returned by CorrectionForm Object when the dictation audio data is not available.
    /// </summary>
    [Serializable]
    public sealed class DictationAudioNotFoundException : CorrectionBaseException
    {
        #region Constructors

        /// <summary>
        /// Constructor for DictationAudioNotFoundException Class
        /// </summary>
        /// <param name="dictationFilePath">Path of the Dictation File</param>
        internal DictationAudioNotFoundException(string dictationFilePath)
            : base(string.Format("{0} dictation is missing.", dictationFilePath), string.Format(SRUIStrings.CORRECTION_ERROR_AUDIO_FILE_MISSING, dictationFilePath))
        {
        }
        #endregion //Constructors
    }

    /// <summary>
    /// Exception returned by CorrectionForm Object when it's methods are called without prior Initialization.
    /// </summary>
    [Serializable]
    public sealed class NotInitializedException : CorrectionBaseException
    {
        #region Constructors

        /// <summary>
        /// Constructor for NotInitializedException Class
        /// </summary>
        /// <param name="message">Diagnostic message</param>
        /// <param name="localizedMessage">Localized Message</param>
        internal NotInitializedException(string message, string localizedMessage) :
            base(message, localizedMessage)
        {
        }
        #endregion //Constructors
    }
}
