/*
 * Base view-model for operations on several dictation paths at once. It keeps the view passed to
 * its constructor, which subclasses use for progress text and error reporting. It also offers one
 * login step that puts the client online before such an operation, but only if a WebDrive path is
 * involved.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Controls;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Interfaces.Dictionary;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Properties;
using SpExec.WebDrive.LocalCache.Model;
using System;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    public class MultipleDictationOperationVMBase
    {
        protected IWebDriveViewBase _webDriveViewBase;

        public MultipleDictationOperationVMBase(IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("MultipleDictationOperationVMBase", "MultipleDictationOperationVMBase");
            _webDriveViewBase = webDriveViewBase;
        }

        /// <summary>
        /// When no path is a WebDrive path, it returns true at once and does not touch background
        /// sync or the connection. Otherwise it stops background sync before connecting, then tries
        /// TryGoOnline. A null result makes it return false only under
        /// DoNotShowErrorsAndIgnoreConnectionErrors. Under any other handling type it still returns
        /// true, and the operation goes on offline.
        /// </summary>
        public virtual bool TryLoginToWebDriveIfNeeded(string[] dictationFilePaths, ErrorHandlingType errorHandlingType = ErrorHandlingType.ShowOnlyConnectionErrors)
        {
            Trace.LogEnter("MultipleDictationOperationVMBase", "TryLoginToWebDriveIfNeeded");

            try
            {
                bool isAnyPathInWebDriveFolder = ObjectFactory.GetInstance<WebDriveUtility>().IsAnyWebDrivePath(dictationFilePaths);

                if (!isAnyPathInWebDriveFolder)
                {
                    return true;
                }

                // Stop the background syncronization if it's running.
                _webDriveViewBase.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

                // Update progress text
                _webDriveViewBase.UpdateProgressText(Resources.ConnectingToWebDrive);

                MainController mainController = ObjectFactory.GetInstance<MainController>();
                // Try to connect to Web Drive service. If trying fails, then we will work offline.
                var userSettings = mainController.TryGoOnline(_webDriveViewBase, errorHandlingType, true);

                if (errorHandlingType == ErrorHandlingType.DoNotShowErrorsAndIgnoreConnectionErrors && userSettings == null)
                {
                    return false;
                }
            }
            catch (Exception exp)
            {
                // Exceptions are reported through the view and turned into false instead of
                // propagating.
                _webDriveViewBase.HandleExceptions(exp);
                return false;
            }
            return true;
        }
    }
}
