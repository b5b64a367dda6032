/*
 * Converts trees of log components (application components or driver components) into a typed
 * DataSet with a components table and a subcomponents table, and copies edited subcomponent values
 * back into the same objects. The load methods emit one component row per non-null top-level entry
 * and one subcomponent row per non-null child, linked through the parent's name. The save methods
 * look up each child's row by its name alone, overwrite the child, and then have the parent
 * recompute its aggregate values from its children. A separate reader turns XML text into a map
 * from parent name to distinct subcomponents.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using SpeechExecLogTool.Resources;
using SpeechExecLogTool.DataHandling;

namespace SpeechExecLogTool.DataSets
{
    /// <summary>
    /// Implements a wrapper providing access to XSD/XML based logging info
    /// </summary>
    class DSLogToolWrapper
    {
        /// <summary>
        /// Returns null for a null input; otherwise returns a new DataSet filled from the
        /// components, where null components and null children are skipped without adding rows.
        /// </summary>
        internal static DSLogTool LoadDataSet(SEAppLogInfo seAppLogInfo)
        {
            if (seAppLogInfo == null)
            {
                return null;
            }

            DSLogTool dataSet = new DSLogTool();

            DSLogTool.T_ComponentsRow componentRow = null;
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            // Component rows are added before their children, so every subcomponent row's parent
            // name refers to a row already in T_Components.
            foreach (SELogComponent comp in seAppLogInfo.LogComponents)
            {
                if (comp != null)
                {
                    componentRow = dataSet.T_Components.NewT_ComponentsRow();

                    componentRow.C_ComponentName = comp.Name;
                    // A parent whose children disagree reports Multiple, which is shown as the
                    // localized multiple-selection text instead of the enum name; any other level
                    // is stored by its enum name, for example Off becomes "Off".
                    componentRow.C_LogLevel = (comp.LogLevel == enLogLevel.Multiple ? SELogToolStrings.TEXT_MULTIPLE_SELECTIONS : comp.LogLevel.ToString());
                    componentRow.C_LogFilePath = ""; // not used

                    dataSet.T_Components.AddT_ComponentsRow(componentRow);

                    if (comp.SubComponents != null)
                    {
                        foreach (SELogComponent subComp in comp.SubComponents)
                        {
                            if (subComp != null)
                            {
                                subComponentRow = dataSet.T_SubComponents.NewT_SubComponentsRow();

                                subComponentRow.C_ParentComponentName = comp.Name;
                                subComponentRow.C_ComponentName = subComp.Name;
                                // Child levels are stored as plain enum names with no Multiple
                                // mapping, and the save methods parse these names back.
                                subComponentRow.C_LogLevel = subComp.LogLevel.ToString();
                                subComponentRow.C_Locked = subComp.IsLocked;
                                subComponentRow.C_LogFilePath = ""; // not used

                                dataSet.T_SubComponents.AddT_SubComponentsRow(subComponentRow);
                            }
                        }
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Writes back only subcomponent log levels; parent rows in T_Components are not read,
        /// because each parent's level is derived again from its children.
        /// </summary>
        internal static void SaveDataSet(DSLogTool dataSet, SEAppLogInfo seAppLogInfo)
        {
            if ((dataSet == null) || (seAppLogInfo == null))
            {
                return;
            }

            DSLogTool.T_SubComponentsRow subRow = null;

            foreach (SELogComponent superComp in seAppLogInfo.LogComponents)
            {
                if ((superComp != null) && (superComp.SubComponents != null))
                {
                    foreach (SELogComponent subComp in superComp.SubComponents)
                    {
                        if (subComp != null)
                        {
                            // The lookup uses only the child's name, trimmed and case-insensitive,
                            // so if two parents have a child with the same name, both children
                            // take the values of the first matching row.
                            subRow = FindSubComponentRow(dataSet.T_SubComponents, subComp.Name);

                            if (subRow != null)
                            {
                                // A level string that cannot be parsed falls back to Fatal here,
                                // while the driver variant falls back to Off.
                                subComp.LogLevel = LogComponentHelper.GetLogLevelFromString(subRow.C_LogLevel, enLogLevel.Fatal); // superComp will be re-evaluated
                            }
                        }
                    }

                    // This runs after all children are updated so that the parent's level reflects
                    // them, for example becoming Multiple when they differ; a parent whose
                    // SubComponents is null is skipped and not re-evaluated.
                    superComp.ReEvaluateLogLevel();
                }
            }
        }

        /// <summary>
        /// Mirrors the application-component loader, except that log file paths are copied into
        /// both tables and the subcomponent rows carry no locked flag.
        /// </summary>
        internal static DSLogTool LoadDataSet(List<DriverLogComponent> driverLogInfos)
        {
            if (driverLogInfos == null)
            {
                return null;
            }

            DSLogTool dataSet = new DSLogTool();

            DSLogTool.T_ComponentsRow componentRow = null;
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            foreach (DriverLogComponent comp in driverLogInfos)
            {
                if (comp != null)
                {
                    componentRow = dataSet.T_Components.NewT_ComponentsRow();

                    componentRow.C_ComponentName = comp.Name;
                    componentRow.C_LogLevel = (comp.LogLevel == enLogLevel.Multiple ? SELogToolStrings.TEXT_MULTIPLE_SELECTIONS : comp.LogLevel.ToString());
                    componentRow.C_LogFilePath = comp.LogFilePath;

                    dataSet.T_Components.AddT_ComponentsRow(componentRow);

                    if (comp.SubComponents != null)
                    {
                        foreach (DriverLogComponent subComp in comp.SubComponents)
                        {
                            if (subComp != null)
                            {
                                subComponentRow = dataSet.T_SubComponents.NewT_SubComponentsRow();

                                subComponentRow.C_ParentComponentName = comp.Name;
                                subComponentRow.C_ComponentName = subComp.Name;
                                subComponentRow.C_LogLevel = subComp.LogLevel.ToString();
                                subComponentRow.C_LogFilePath = subComp.LogFilePath;

                                dataSet.T_SubComponents.AddT_SubComponentsRow(subComponentRow);
                            }
                        }
                    }
                }
            }

            return dataSet;
        }

        /// <summary>
        /// Unlike the application variant, this also copies each child's log file path back from
        /// its row, and then has the parent recompute both its level and its path.
        /// </summary>
        internal static void SaveDataSet(DSLogTool dataSet, List<DriverLogComponent> driverLogInfos)
        {
            if ((dataSet == null) || (driverLogInfos == null))
            {
                return;
            }

            DSLogTool.T_SubComponentsRow subRow = null;

            foreach (DriverLogComponent superComp in driverLogInfos)
            {
                if ((superComp != null) && (superComp.SubComponents != null))
                {
                    foreach (DriverLogComponent subComp in superComp.SubComponents)
                    {
                        if (subComp != null)
                        {
                            subRow = FindSubComponentRow(dataSet.T_SubComponents, subComp.Name);

                            if (subRow != null)
                            {
                                subComp.LogLevel = LogComponentHelper.GetLogLevelFromString(subRow.C_LogLevel, enLogLevel.Off);
                                subComp.LogFilePath = subRow.C_LogFilePath;
                            }
                        }
                    }

                    superComp.ReEvaluateLogLevel();
                    // The path is re-evaluated after the level, and only after every child's path
                    // has been updated in the loop above.
                    superComp.ReEvaluateLogFilePath();
                }
            }
        }

        /// <summary>
        /// Returns null for null or empty text and also when parsing fails in any way, because the
        /// catch below discards every exception; otherwise it returns a dictionary that may be
        /// empty.
        /// </summary>
        internal static Dictionary<string,List<LogComponent>> ReadLogComponentAssociationsFromXML(string source)
        {
            if (string.IsNullOrEmpty(source))
            {
                return null;
            }

            try
            {
                var sr = new StringReader(source);
                var dataSet = new DSLogTool();
                // ReadXml fills the typed tables from the text; only T_SubComponents is read
                // afterwards, so any component rows in the XML are ignored.
                dataSet.ReadXml(sr);

                var logComponentsDict = new Dictionary<string, List<LogComponent>>();
                var superComponentName = "";
                var logComponentName = "";
                foreach (DSLogTool.T_SubComponentsRow row in dataSet.T_SubComponents.Rows)
                {
                    if (row != null)
                    {
                        superComponentName = row.C_ParentComponentName;
                        logComponentName = row.C_ComponentName;

                        // Parent keys use the default case-sensitive string comparison, so "Main"
                        // and "main" become separate entries.
                        if (!logComponentsDict.ContainsKey(superComponentName))
                        {
                            logComponentsDict[superComponentName] = new List<LogComponent>();
                        }

                        // Within one parent only the first row for a name is kept; for example,
                        // rows "x" and " X " under the same parent yield a single component with
                        // the first row's level and locked flag.
                        if (FindLogComponentInList(logComponentsDict[superComponentName], logComponentName) == null)
                        {
                            logComponentsDict[superComponentName].Add(new LogComponent(
                                logComponentName, 
                                LogComponentHelper.GetLogLevelFromString(row.C_LogLevel, enLogLevel.Off),
                                row.C_Locked,
                                null));
                        }
                    }
                }

                return logComponentsDict;
            }
            catch
            {
                // NOP
            }

            // Reached only when an exception was caught above.
            return null;
        }

        /// <summary>
        /// Returns the first row whose trimmed, lower-cased name equals the trimmed, lower-cased
        /// argument, or null when the table is null, the name is empty, or no row matches.
        /// </summary>
        private static DSLogTool.T_ComponentsRow FindComponentRow(DSLogTool.T_ComponentsDataTable table, string sComponentName)
        {
            if ((table == null) || string.IsNullOrEmpty(sComponentName))
            {
                return null;
            }

            sComponentName = sComponentName.Trim().ToLower();

            foreach (DSLogTool.T_ComponentsRow row in table.Rows)
            {
                if ((row != null) && (!string.IsNullOrEmpty(row.C_ComponentName)) && (row.C_ComponentName.Trim().ToLower() == sComponentName))
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Uses the same matching rule as FindComponentRow, applied to the subcomponent table; rows
        /// with an empty name never match.
        /// </summary>
        private static DSLogTool.T_SubComponentsRow FindSubComponentRow(DSLogTool.T_SubComponentsDataTable table, string sComponentName)
        {
            if ((table == null) || string.IsNullOrEmpty(sComponentName))
            {
                return null;
            }

            sComponentName = sComponentName.Trim().ToLower();

            foreach (DSLogTool.T_SubComponentsRow row in table.Rows)
            {
                if ((row != null) && (!string.IsNullOrEmpty(row.C_ComponentName)) && (row.C_ComponentName.Trim().ToLower() == sComponentName))
                {
                    return row;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null for a null list or a blank name; otherwise returns the first component
        /// whose name matches after trimming and lower-casing both sides, or null if none does.
        /// </summary>
        static LogComponent FindLogComponentInList(List<LogComponent> components, string compName)
        {
            if (components == null || string.IsNullOrWhiteSpace(compName))
            {
                return null;
            }

            return components.FirstOrDefault(x => x.Name.Trim().ToLower() == compName.Trim().ToLower());
        }
    }
}
