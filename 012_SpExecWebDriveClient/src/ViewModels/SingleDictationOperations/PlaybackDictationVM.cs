namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    #region using

    using Zentevik.GALNENIA.SpeechExec.Core;
    using SpExec.WebDrive.Client.Exceptions;
    using SpExec.WebDrive.Client.Helpers;
    using SpExec.WebDrive.Client.Interfaces;
    using SpExec.WebDrive.Client.Properties;

    using Zentevik.GALNENIA.SpeechExec;

    using TraceLog = Zentevik.GALNENIA.SpeechExec.Trace;

    #endregion

    /// <summary>
    /// The dictation module viewmodel.
    /// </summary>
    public class PlaybackDictationVM : SingleDictationOperationVMBase
    {
        /// <summary>
        /// Initializes a new instance of the PlaybackDictationVM class.
        /// </summary>
        /// <param name="playbackDictationView">
        /// The playback dictation view.
        /// </param>
        public PlaybackDictationVM(IWebDriveViewBase playbackDictationView)
            : base(playbackDictationView)
        {
            TraceLog.LogEnter("PlaybackDictationVM", "PlaybackDictationVM");
        }

        /// <summary>
        /// Playback the dictation.
        /// </summary>
        /// <param name="dictationFilePath">
        /// The dictation file specification.
        /// </param>
        /// <returns>
        /// True or false.
        /// </returns>
        public bool Playback(string dictationFilePath)
        {
            TraceLog.LogEnter("PlaybackDictationVM", "Playback", "{0}", dictationFilePath);

            // Both the offline and the online handler are passed on; which one runs for this path
            // is decided by the base class DoOperation.
            return this.DoOperation(dictationFilePath, this.OfflineFunction, this.OnlineFunction);
        }

        /// <summary>
        /// Offline operation for Play task.
        /// </summary>
        /// <param name="dictationFilePath">
        /// The absolute path to the dictation XML file.
        /// </param>
        /// <returns>
        /// True if no errors occur. 
        /// </returns>
        public bool OfflineFunction(string dictationFilePath)
        {
            TraceLog.LogEnter("PlaybackDictationVM", "OfflineFunction", "{0}", dictationFilePath);

            var localCacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            // Offline, only files already in the local cache can be played. A missing or
            // incomplete audio file is not fetched here; it ends in OfflineModeException.
            if (localCacheHelper.IsAudioFileProperlyDownloaded(dictationFilePath, this._webDriveViewBase) == true)
            {
                this._webDriveViewBase.SetDictationFileSpec(dictationFilePath);
                return true;
            }

            // Error in downloading files. 
            throw new OfflineModeException();
        }

        /// <summary>
        /// Online operation for the Play task.
        /// </summary>
        /// <param name="dictationFilePath">
        /// The absolute path to the dictation XML file.
        /// </param>
        /// <returns>
        /// True if success. 
        /// </returns>
        public bool OnlineFunction(string dictationFilePath)
        {
            TraceLog.LogEnter("PlaybackDictationVM", "OnlineFunction", "{0}", dictationFilePath);

            // forceUpdate is true, so the server is asked for the dictation even when the local
            // files look complete. The result is the audio file path, or empty when the dictation
            // is gone.
            dictationFilePath = ObjectFactory.GetInstance<WebDriveUtility>().ObtainMissingDictationFiles(dictationFilePath, this._webDriveViewBase, true);

            // An empty path is taken to mean the dictation was deleted. The error dialog is shown
            // here, and false tells the caller that nothing can be played.
            if (string.IsNullOrEmpty(dictationFilePath))
            {
                // Dictation deleted.
                this._webDriveViewBase.ShowErrorDialog(Resources.ErrorDictationDeleted);

                return false;
            }

            return true;
        }
    }
}
