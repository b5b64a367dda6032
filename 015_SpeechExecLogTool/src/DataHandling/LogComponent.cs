using System;
using System.Collections.Generic;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// A named log component with a level, an optional lock and optional sub-components. A parent's
    /// level summarises its children (see <see cref="ReEvaluateLogLevel"/>).
    /// </summary>
    internal class LogComponent
    {
        private string m_sName = "";
        private enLogLevel m_logLevel = enLogLevel.Fatal;
        private bool m_bIsLocked = false;

        /// <summary>
        /// The sub-components; null or empty for a leaf.
        /// </summary>
        protected List<LogComponent> m_subComponents = null;

        /// <summary>
        /// Creates an unlocked component.
        /// </summary>
        /// <param name="sName">component name.</param>
        /// <param name="logLevel">its level.</param>
        /// <param name="subComponents">its sub-components, or null.</param>
        internal LogComponent(string sName, enLogLevel logLevel, List<LogComponent> subComponents)
            : this(sName, logLevel, false, subComponents)
        {
        }

        /// <summary>
        /// Creates a component; a locked one keeps the level it is given.
        /// </summary>
        /// <param name="sName">component name.</param>
        /// <param name="logLevel">its level.</param>
        /// <param name="bIsLocked">whether the level is fixed.</param>
        /// <param name="subComponents">its sub-components, or null.</param>
        internal LogComponent(string sName, enLogLevel logLevel, bool bIsLocked, List<LogComponent> subComponents)
        {
            m_sName = sName;
            m_logLevel = logLevel;
            m_bIsLocked = bIsLocked;
            m_subComponents = subComponents;
            ReEvaluateLogLevel();
        }

        /// <summary>
        /// Sets this level to the level all sub-components share, or to Multiple when they differ.
        /// Without sub-components the level is left as it is.
        /// </summary>
        internal void ReEvaluateLogLevel()
        {
            if (m_subComponents == null || m_subComponents.Count <= 0)
            {
                return;
            }

            bool bIsFirst = true;
            enLogLevel common = m_logLevel;
            foreach (LogComponent sub in m_subComponents)
            {
                if (sub == null)
                {
                    continue;
                }
                if (bIsFirst)
                {
                    common = sub.LogLevel;
                    bIsFirst = false;
                }
                else if (common != sub.LogLevel)
                {
                    common = enLogLevel.Multiple;
                    break;
                }
            }
            m_logLevel = common;
        }

        /// <summary>
        /// Component name.
        /// </summary>
        internal string Name
        {
            get { return m_sName; }
        }

        /// <summary>
        /// The level.
        /// </summary>
        internal enLogLevel LogLevel
        {
            get { return m_logLevel; }
            set { m_logLevel = value; }
        }

        /// <summary>
        /// Whether the level is fixed by the built-in component list.
        /// </summary>
        internal bool IsLocked
        {
            get { return m_bIsLocked; }
        }

        /// <summary>
        /// The sub-components, or null.
        /// </summary>
        internal List<LogComponent> SubComponents
        {
            get { return m_subComponents; }
        }
    }
}
