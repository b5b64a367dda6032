/*
 * Signals that a web folder was not found. It adds nothing to SpeechExecBaseException except its
 * type, so callers can catch this case on its own.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace SpExec.WebDrive.Client.Exceptions
{
    public class WebDriveFolderNotFoundException : SpeechExecBaseException
    {
        #region .ctor

        public WebDriveFolderNotFoundException()
            : base()
        {
        }

        public WebDriveFolderNotFoundException(string message)
            : base(message)
        {
        }

        public WebDriveFolderNotFoundException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
