/*
 * Base view-model for operations on one dictation. It runs either an offline or an online
 * delegate, chosen by the connection state after a login attempt, and reports errors through the
 * view given to its constructor.
 */
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Controls;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Interfaces.Dictionary;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.Properties;
using System;

namespace SpExec.WebDrive.Client.ViewModels.SingleDictationOperations
{
    public class SingleDictationOperationVMBase
    {
        protected IWebDriveViewBase _webDriveViewBase;

        public SingleDictationOperationVMBase(IWebDriveViewBase webDriveViewBase)
        {
            Trace.LogEnter("SingleDictationOperationVMBase", "SingleDictationOperationVMBase");
            _webDriveViewBase = webDriveViewBase;
        }

        /// <summary>
        /// Always tries to connect first, even for non-WebDrive paths, and ignores the value
        /// TryGoOnline returns. The branch is decided afterwards by ConnectionManager.IsOffline, so
        /// a failed connection runs offlineFunction. The chosen delegate's result becomes the
        /// return value, and an exception thrown inside either delegate is reported through the
        /// view and yields false.
        /// </summary>
        public virtual bool DoOperation(string dictationFilePath, Func<string, bool> offlineFunction, Func<string, bool> onlineFunction)
        {
            Trace.LogEnter("SingleDictationOperationVMBase", "DoOperation", "{0}", dictationFilePath);

            try
            {
                // Update progress text
                _webDriveViewBase.UpdateProgressText(Resources.ConnectingToWebDrive);

                MainController controller = ObjectFactory.GetInstance<MainController>();

                // Try to connect to Web Drive service. If trying fails, then we will work offline.
                controller.TryGoOnline(_webDriveViewBase, ErrorHandlingType.ShowOnlyConnectionErrors, true);

                // If we are offline, we will do the operation in local mode.
                if (ObjectFactory.GetInstance<ConnectionManager>(false).IsOffline)
                {
                    return offlineFunction.Invoke(dictationFilePath);
                }
                else
                {
                    return onlineFunction.Invoke(dictationFilePath);
                }
            }
            catch (Exception exp)
            {
                _webDriveViewBase.HandleExceptions(exp);
                return false;
            }
        }
    }
}
