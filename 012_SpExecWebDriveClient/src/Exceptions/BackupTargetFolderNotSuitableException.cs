/*
 * Exception for a backup target folder that cannot be used. None of the constructors sets
 * BackupTargetFolderError, so the thrower must assign it to say why.
 */
using System;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;

namespace SpExec.WebDrive.Client.Exceptions
{
    public class BackupTargetFolderNotSuitableException : SpeechExecBaseException
    {
        public BackupTargetFolderError BackupTargetFolderError { get; set; }

        #region .ctor

        public BackupTargetFolderNotSuitableException()
            : base()
        {
        }

        public BackupTargetFolderNotSuitableException(string message)
            : base(message)
        {
        }

        public BackupTargetFolderNotSuitableException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        #endregion
    }
}
