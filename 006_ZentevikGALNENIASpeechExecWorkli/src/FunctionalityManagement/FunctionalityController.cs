using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    /// <summary>
    /// Functions of the worklist whose menu items and tools are switched on and off.
    /// </summary>
    public enum FunctionalityID
    {
        FUNC_WEBDRIVE_UPLOADS,
        MNU_VIEW_UPLOAD_QUEUE
    }

    /// <summary>
    /// Which functions are enabled; the menus and tools follow the Changed event.
    /// </summary>
    public static class FunctionalityController
    {
        private static readonly HashSet<FunctionalityID> _enabled = new HashSet<FunctionalityID>();

        /// <summary>A function was enabled (true) or disabled (false).</summary>
        public static event Action<FunctionalityID, bool> Changed;

        /// <summary>The function is enabled.</summary>
        public static bool IsEnabled(FunctionalityID id)
        {
            lock (_enabled)
                return _enabled.Contains(id);
        }

        /// <summary>Enables the function.</summary>
        public static void enableFunctionality(FunctionalityID id)
        {
            lock (_enabled)
                _enabled.Add(id);
            Changed?.Invoke(id, true);
        }

        /// <summary>Disables the function.</summary>
        public static void disableFunctionality(FunctionalityID id)
        {
            lock (_enabled)
                _enabled.Remove(id);
            Changed?.Invoke(id, false);
        }
    }
}
