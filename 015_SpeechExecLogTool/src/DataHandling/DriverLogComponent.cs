/*
 * Keeps a log component's log file path. For a component with children, ReEvaluateLogFilePath
 * replaces that path with the Helper.GetDirectoryName result shared by all non-null children, or
 * with SELogToolStrings.TEXT_MULTIPLE_PATH_SELECTIONS when the children differ. The constructor
 * runs it at once, so the path passed in survives only for components without children.
 */
using System;
using System.Collections.Generic;
using SpeechExecLogTool.Resources;

namespace SpeechExecLogTool.DataHandling
{
    internal class DriverLogComponent : LogComponent
    {
        private String m_sLogFilePath = "";
        

        internal DriverLogComponent(String sName, enLogLevel logLevel, String sLogFilePath, List<LogComponent> subComponents) :
            base(sName, logLevel, subComponents)
        {
            m_sLogFilePath = sLogFilePath;
            ReEvaluateLogFilePath();
        }

        internal void ReEvaluateLogFilePath()
        {
            // Without children, the path already set by the constructor or the setter stays
            // unchanged.
            if (m_subComponents == null || m_subComponents.Count <= 0)
            {
                return;
            }

            String sLogFilePath = "";
            Boolean blnIsFirst = true;
            foreach (DriverLogComponent subComponent in m_subComponents)
            {
                if (subComponent != null)
                {
                    if (subComponent.LogFilePath == null)
                    {
                        // The constructor assigns the field directly, so a child built with a null
                        // path holds null; it is set to empty here, which changes the child
                        // itself.
                        subComponent.LogFilePath = "";
                    }

                    if (blnIsFirst)
                    {
                        sLogFilePath = Helper.GetDirectoryName(subComponent.LogFilePath);
                        blnIsFirst = false;
                    }
                    else if (sLogFilePath.Trim().ToLower() != Helper.GetDirectoryName(subComponent.LogFilePath).Trim().ToLower())
                    {
                        // The comparison ignores case and surrounding spaces, so C:\Logs and
                        // "c:\logs " count as one directory. Once the text is set, later children
                        // still differ from it, so it stays.
                        sLogFilePath = SELogToolStrings.TEXT_MULTIPLE_PATH_SELECTIONS;
                    }
                }
            }

            m_sLogFilePath = sLogFilePath;
        }

        internal String LogFilePath
        {
            get
            {
                return m_sLogFilePath;
            }
            set
            {
                m_sLogFilePath = value == null ? "" : value;
            }
        }
    }
}
