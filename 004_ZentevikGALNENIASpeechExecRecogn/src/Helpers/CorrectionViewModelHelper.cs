using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Helpers
{
    /// <summary>
    /// Saves the corrected document and runs the autosave timer of the correction view model.
    /// </summary>
    public class CorrectionViewModelHelper
    {
        /// <summary>
        /// Saves the document when it was modified. The autosave timer is stopped while saving and
        /// started again afterwards when autosave is enabled.
        /// </summary>
        /// <returns>True when the document was written.</returns>
        public virtual bool Save(CorrectionControl correctionControl, Timer autoSaveTimer, bool isAutoSaveEnabled)
        {
            Trace.LogEnter("CorrectionViewModelHelper", "Save", "{0}", isAutoSaveEnabled);
            if (correctionControl == null)
            {
                return false;
            }

            AutoSaveTimer_Stop(autoSaveTimer);
            try
            {
                if (!correctionControl.IsDocumentModified())
                {
                    return false;
                }
                correctionControl.SaveDocument();
                return true;
            }
            catch (Exception ex)
            {
                Trace.LogError("Saving the corrected document failed", ex);
                return false;
            }
            finally
            {
                AutoSaveTimer_Start(autoSaveTimer, isAutoSaveEnabled);
            }
        }

        /// <summary>
        /// Starts the autosave timer when autosave is enabled.
        /// </summary>
        public virtual void AutoSaveTimer_Start(Timer autoSaveTimer, bool isAutoSaveEnabled)
        {
            Trace.LogEnter("CorrectionViewModelHelper", "AutoSaveTimer_Start", "{0}", isAutoSaveEnabled);
            if (autoSaveTimer != null && isAutoSaveEnabled)
            {
                autoSaveTimer.Start();
            }
        }

        /// <summary>
        /// Stops the autosave timer.
        /// </summary>
        public virtual void AutoSaveTimer_Stop(Timer autoSaveTimer)
        {
            Trace.LogEnter("CorrectionViewModelHelper", "AutoSaveTimer_Stop");
            if (autoSaveTimer != null)
            {
                autoSaveTimer.Stop();
            }
        }
    }
}
