/*
 * Backs up a local WebDrive folder into an empty target folder in four steps: validate the target,
 * refresh the local folder, download the missing files for each dictation, then copy the local
 * folder's content into the target. Each private step reports its own failure to the shared view
 * with an error dialog and then rethrows. CreateWebDriveFolderBackup turns any exception into a
 * failed result, so its callers get a result object instead of an exception. The view passed to
 * the constructor serves every step for progress text, error dialogs and listing XML files.
 * ValidateBackupTargetFolder is also public and reports problems only by throwing, with no dialog.
 */
using System;
using System.IO;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;

namespace SpExec.WebDrive.Client.BackupWebDriveFolder
{
    /// <summary>
    /// Outcome of CreateWebDriveFolderBackup. A failed run always carries 0, and a successful one
    /// carries the number of XML files listed in the local folder.
    /// </summary>
    public class BackupWebDriveFolderResult
    {
        public bool WasBackupSuccessful { get; private set; }
        public int NumberOfBackedUpDictations { get; private set; }

        public BackupWebDriveFolderResult(bool wasBackupSuccessful, int numberOfBackedUpDictations)
        {
            WasBackupSuccessful = wasBackupSuccessful;
            NumberOfBackedUpDictations = numberOfBackedUpDictations;
        }
    }
    public class WebDriveFolderBackupCreator
    {
        /// <summary>
        /// Set once by the constructor and used by the steps without a null check; with a null
        /// view, CreateWebDriveFolderBackup returns a failed result.
        /// </summary>
        private IRefreshFolderView _BackupWebDriveFolderView = null;
        /// <summary>
        /// Used for the target folder checks and the final copy; taken from ObjectFactory when the
        /// instance is created.
        /// </summary>
        private IOOperation _IOOperation = ObjectFactory.GetInstance<IOOperation>(true);

        public WebDriveFolderBackupCreator(IRefreshFolderView refreshFolderView)
        {
            Trace.LogEnter(GetType().Name, "WebDriveFolderBackupCreator");
            _BackupWebDriveFolderView = refreshFolderView;
        }

        /// <summary>
        /// Shows the resource message that matches the error code. An unlisted code throws
        /// InvalidOperationException from inside Validate's catch block, which replaces the rethrow
        /// of the original exception; the run is still reported as failed.
        /// </summary>
        private void HandleBackupTargetFolderNotSuitableException(BackupTargetFolderNotSuitableException ex)
        {
            Trace.LogEnter(GetType().Name, "HandleBackupTargetFolderNotSuitableException");

            switch (ex.BackupTargetFolderError)
            {
                case BackupTargetFolderError.FolderDoesNotExists:
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorTargetFolderDoesNotExist);
                    break;
                case BackupTargetFolderError.FolderIsNotEmpty:
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorTargetFolderIsNotEmpty);
                    break;
                case BackupTargetFolderError.FolderIsWebDriveBackStorage:
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorTargetFolderIsWebDriveBackStorage);
                    break;
                case BackupTargetFolderError.FolderIsNotWriteable:
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorTargetFolderIsNotWriteable);
                    break;
                case BackupTargetFolderError.Unknown:
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorUnknown);
                    break;
                default:
                    throw new InvalidOperationException("Invalid BackupTargetFolderError enum value!");
            }
        }

        /// <summary>
        /// Shows the validating progress text before checking the target. On an unsuitable target
        /// it shows the matching dialog and rethrows, so the run stops before any refresh or
        /// download.
        /// </summary>
        private void Validate(string targetFolderPath)
        {
            Trace.LogEnter(GetType().Name, "Validate", "targetFolderPath: {0}", targetFolderPath);

            try
            {
                _BackupWebDriveFolderView.UpdateProgressText(Properties.Resources.BackupProgressValidating);
                ValidateBackupTargetFolder(targetFolderPath);
            }
            catch (BackupTargetFolderNotSuitableException e)
            {
                HandleBackupTargetFolderNotSuitableException(e);
                throw;
            }
        }

        /// <summary>
        /// Refreshes through a new RefreshFolderVM bound to the same view. Any failure shows a
        /// single generic refresh dialog and is rethrown, so nothing is downloaded.
        /// </summary>
        private void Refresh(string localFolderPath)
        {
            Trace.LogEnter(GetType().Name, "Refresh", "localFolderPath: {0}", localFolderPath);

            try
            {
                var refreshFolderVM = new RefreshFolderVM(_BackupWebDriveFolderView);

                refreshFolderVM.Refresh(localFolderPath);
                
            }
            catch (Exception)
            {
                _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorRefresh);
                throw;
            }
        }

        /// <summary>
        /// Downloads the missing XML, audio and document files for each XML file that the view
        /// lists, then returns how many XML files it listed. The first failing file stops the loop
        /// and rethrows, so a count is returned only when every file succeeded. For example, three
        /// XML files give 3, and an empty folder gives 0 with nothing downloaded.
        /// </summary>
        private int DownloadAllDictationFiles(string localFolderPath)
        {
            Trace.LogEnter(GetType().Name, "DownloadAllDictationFiles", "localFolderPath: {0}", localFolderPath);

            string[] xmlFilesInFolder = _BackupWebDriveFolderView.GetXmlFilesInFolder(localFolderPath);

            foreach (string xmlFilePath in xmlFilesInFolder)
            {
                try
                {
                    var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>(true);
                    webDriveUtility.ObtainMissingDictationFiles(xmlFilePath,
                                                                _BackupWebDriveFolderView,
                                                                true,
                                                                GetWebDriveFileTypes.Xml |
                                                                GetWebDriveFileTypes.Audio |
                                                                GetWebDriveFileTypes.Document);
                }

                catch (WebDriveFolderNotFoundException)
                {
                    // This catch comes before the general one so that a missing WebDrive folder
                    // gets its own message instead of the generic download message.
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorWebDriveFolderNotFound);
                    throw;
                }
                catch (Exception)
                {
                    _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorGettingDictationFiles);
                    throw;
                }
            }

            return xmlFilesInFolder.Count();
        }

        /// <summary>
        /// Copies the whole local folder, which by now also holds the downloaded audio and
        /// documents, into the target. Any failure shows the copy dialog and is rethrown.
        /// </summary>
        private void CopyDictations(string localFolderPath, string targetFolderPath)
        {
            Trace.LogEnter(GetType().Name, "CopyDictations", "localFolderPath: {0}, targetFolderPath: {1}",
                           localFolderPath, targetFolderPath);

            try
            {
                _BackupWebDriveFolderView.UpdateProgressText(Properties.Resources.BackupProgressCopying);

                _IOOperation.CopyDirectoryContent(localFolderPath, targetFolderPath, null);
            }
            catch (Exception)
            {
                _BackupWebDriveFolderView.ShowErrorDialog(Properties.Resources.BackupErrorCopyDictations);
                throw;
            }
        }

        #region Public
        /// <summary>
        /// Returns normally for a usable target and otherwise throws
        /// BackupTargetFolderNotSuitableException with an error code. The checks run in a fixed
        /// order and the first one that fails decides the code: the folder must exist, be writable,
        /// hold no files or subfolders, and not lie under the local SpeechExec storage folder.
        /// Because emptiness is tested before location, a non-empty folder under that storage
        /// folder reports FolderIsNotEmpty.
        /// </summary>
        public void ValidateBackupTargetFolder(string targetFolderPath)
        {
            Trace.LogEnter(GetType().Name, "ValidateBackupTargetFolder", "targetFolderPath: {0}", targetFolderPath);

            try
            {
                // make sure folder exists and we have permissions to write into it
                if (!_IOOperation.DirectoryExists(targetFolderPath))
                {
                    throw new BackupTargetFolderNotSuitableException {BackupTargetFolderError = BackupTargetFolderError.FolderDoesNotExists};
                }
                if (!_IOOperation.IsDirectoryWritable(targetFolderPath))
                {
                    throw new BackupTargetFolderNotSuitableException
                    {
                        BackupTargetFolderError = BackupTargetFolderError.FolderIsNotWriteable
                    };
                }
                if (_IOOperation.GetFiles(targetFolderPath, "*.*").Count() != 0
                    ||
                     _IOOperation.GetDirectories(targetFolderPath).Count() != 0)
                {
                    throw new BackupTargetFolderNotSuitableException
                    {
                        BackupTargetFolderError = BackupTargetFolderError.FolderIsNotEmpty
                    };
                }
                // This is a case-insensitive text prefix test. DoNotVerify returns the path even if
                // that folder does not exist yet.
                if (targetFolderPath.StartsWith(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.DoNotVerify), "Zentevik Speech\\SpeechExec"), StringComparison.OrdinalIgnoreCase))
                {
                    throw new BackupTargetFolderNotSuitableException
                    {
                        BackupTargetFolderError = BackupTargetFolderError.FolderIsWebDriveBackStorage
                    };
                }
            }
            catch (BackupTargetFolderNotSuitableException)
            {
                // Rethrowing its own exceptions here keeps the catch below from wrapping them
                // again as Unknown.
                throw;
            }
            catch (Exception e)
            {
                // Any other failure, such as one from the directory queries, becomes an Unknown
                // error with an empty message and keeps the original as its inner exception.
                throw new BackupTargetFolderNotSuitableException("", e)
                {
                    BackupTargetFolderError = BackupTargetFolderError.Unknown
                };
            }
        }

        /// <summary>
        /// The order is required: the refresh updates the XML files before they are listed, and the
        /// download runs before the copy so that the target gets audio and documents too. The catch
        /// takes every exception, including those each step rethrows after its dialog, and returns
        /// a failed result with 0. Work already done by earlier steps is not undone.
        /// </summary>
        public BackupWebDriveFolderResult CreateWebDriveFolderBackup(string localFolderPath, string targetFolderPath)
        {
            Trace.LogEnter(GetType().Name, "CreateWebDriveFolderBackup", "localFolderPath: {0}, targetFolderPath: {1}",
                           localFolderPath, targetFolderPath);

            try
            {
                Validate(targetFolderPath);
                Refresh(localFolderPath);
                int numberOfDictations = DownloadAllDictationFiles(localFolderPath);
                CopyDictations(localFolderPath, targetFolderPath);
                return  new BackupWebDriveFolderResult(true, numberOfDictations);
            }
            catch
            {
                return new BackupWebDriveFolderResult(false, 0);
            }
        }
        #endregion
    }
}
