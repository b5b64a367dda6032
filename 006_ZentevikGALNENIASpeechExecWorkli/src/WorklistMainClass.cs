using System;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The running worklist: its main window.
    /// </summary>
    public class WorklistMainClass
    {
        private static WorklistMainClass _instance;

        /// <summary>The worklist of the process.</summary>
        public static WorklistMainClass I => _instance ?? (_instance = new WorklistMainClass());

        /// <summary>The main window (null before the start made it).</summary>
        public Form MainForm => FormManager.I.WLMain;

        /// <summary>The main window in its normal (not minimized to a bar) form.</summary>
        public Form NormalMainForm => FormManager.I.WLMain;

        /// <summary>Frees memory after a large dialog closed.</summary>
        public static void forceGC(bool waitForFinalizers)
        {
            GC.Collect();
            if (waitForFinalizers)
                GC.WaitForPendingFinalizers();
        }
    }
}
