using System;
using System.Collections.Generic;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// A log component of a SpeechExec application.
    /// </summary>
    internal class SELogComponent : LogComponent
    {
        /// <summary>
        /// Creates an unlocked component.
        /// </summary>
        internal SELogComponent(string sName, enLogLevel logLevel, List<LogComponent> subComponents) :
            base(sName, logLevel, subComponents)
        {
        }

        /// <summary>
        /// Creates a component that may be locked.
        /// </summary>
        internal SELogComponent(string sName, enLogLevel logLevel, bool bIsLocked, List<LogComponent> subComponents) :
            base(sName, logLevel, bIsLocked, subComponents)
        {
        }
    }
}
