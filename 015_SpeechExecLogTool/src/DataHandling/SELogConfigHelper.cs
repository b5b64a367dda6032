using System;
using System.Collections.Generic;
using System.Xml;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Reads and writes "SpeechExecLog.config", the log settings a SpeechExec application reads from
    /// its installation folder. The file is XML:
    /// <code>
    /// &lt;SpeechExecLog File="%SPEXECAPPDATA%\%EXEFILENAME%.log"&gt;
    ///   &lt;Component Name="Worklist" Level="Debug" /&gt;
    /// &lt;/SpeechExecLog&gt;
    /// </code>
    /// File is the log file path with its %VAR% placeholders; each Component gives the level of one
    /// sub-component.
    /// </summary>
    internal static class SELogConfigHelper
    {
        private const string RootElement = "SpeechExecLog";
        private const string ComponentElement = "Component";

        /// <summary>
        /// Reads the file: key "File" holds the log file path, every other key is a component name
        /// with its level text.
        /// </summary>
        /// <returns>the settings, or null when the file is missing or unreadable.</returns>
        internal static Dictionary<string, string> LoadSELogConfigFile(string sPath)
        {
            if (!Helper.FileExists(sPath))
            {
                return null;
            }
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(sPath);
                XmlElement root = doc.DocumentElement;
                if (root == null || root.Name != RootElement)
                {
                    return null;
                }
                Dictionary<string, string> values = new Dictionary<string, string>();
                if (root.HasAttribute("File"))
                {
                    values["File"] = root.GetAttribute("File");
                }
                foreach (XmlElement el in root.GetElementsByTagName(ComponentElement))
                {
                    string sName = el.GetAttribute("Name");
                    if (!string.IsNullOrEmpty(sName))
                    {
                        values[sName] = el.GetAttribute("Level");
                    }
                }
                return values;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Writes the log file path and the level of every sub-component (or of a component without
        /// sub-components) to the file.
        /// </summary>
        internal static void SaveSELogConfigFile(SEAppLogInfo seAppLogInfo, string sPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(doc.CreateXmlDeclaration("1.0", "utf-8", null));
            XmlElement root = doc.CreateElement(RootElement);
            root.SetAttribute("File", seAppLogInfo.LogFilePath);
            doc.AppendChild(root);
            if (seAppLogInfo.LogComponents != null)
            {
                foreach (SELogComponent comp in seAppLogInfo.LogComponents)
                {
                    if (comp == null)
                    {
                        continue;
                    }
                    if (comp.SubComponents == null || comp.SubComponents.Count == 0)
                    {
                        AddComponent(root, comp);
                        continue;
                    }
                    foreach (LogComponent sub in comp.SubComponents)
                    {
                        if (sub != null)
                        {
                            AddComponent(root, sub);
                        }
                    }
                }
            }
            doc.Save(sPath);
        }

        private static void AddComponent(XmlElement root, LogComponent comp)
        {
            XmlElement el = root.OwnerDocument.CreateElement(ComponentElement);
            el.SetAttribute("Name", comp.Name);
            el.SetAttribute("Level", comp.LogLevel.ToString());
            root.AppendChild(el);
        }
    }
}
