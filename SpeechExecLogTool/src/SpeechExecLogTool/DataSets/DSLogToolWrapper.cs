using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using SpeechExecLogTool.DataHandling;

namespace SpeechExecLogTool.DataSets
{
    // Wrapper class to manage the DataSet data
    internal class DSLogToolWrapper
    {
        #region // Speech Exec Application Log Info

        // Call this function to load the data into the DataSet 
        // to be used as datasource
        internal static DSLogTool LoadDataSet(SEAppLogInfo seAppLogInfo)
        {
            // A null model gives a null DataSet, not an empty one; callers must check before
            // binding.
            if(seAppLogInfo == null)
                return null; // nothing to do

            // Get a new DataSet object
            DSLogTool dsLogTool = new DSLogTool();

            // Dataset has two tables: T_Components and T_SubComponents

            // Fill up the T_Components table
            DSLogTool.T_ComponentsRow componentRow = null;
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            // Null components or subcomponents are skipped, so the row count can be less than the
            // model count.
            foreach (SELogComponent seLogComponent in seAppLogInfo.LogComponents)
            {
                if (seLogComponent == null)
                    continue;

                // Add top level component first
                componentRow = dsLogTool.T_Components.NewT_ComponentsRow();
                componentRow.C_ComponentName = seLogComponent.Name;
                // The Multiple level has no single value, so the grid shows the localized
                // multiple-selection text instead; SaveDataSet never parses this column back.
                componentRow.C_LogLevel = seLogComponent.LogLevel == enLogLevel.Multiple 
                    ? Resources.SELogToolStrings.TEXT_MULTIPLE_SELECTIONS  
                    : seLogComponent.LogLevel.ToString();
                // Set to empty rather than left unset so the column holds a value, not DBNull.
                componentRow.C_LogFilePath = ""; // only supported for Driver Logs, which we don't support currently anyway in the SE ESDB Client
                dsLogTool.T_Components.AddT_ComponentsRow(componentRow);
                
                // Fill up the subcomponent child table also at the same time, 
                // since it has a master-child relationship with T_componnets table
                if (seLogComponent.SubComponents != null)
                {
                    foreach (SELogComponent subComponent in seLogComponent.SubComponents)
                    {
                        if (subComponent == null)
                            continue;

                        subComponentRow = dsLogTool.T_SubComponents.NewT_SubComponentsRow();
                        // The child row refers to its parent by name, so top-level component names
                        // are expected to be unique for the master-child relation in the grid.
                        subComponentRow.C_ParentComponentName = seLogComponent.Name;
                        subComponentRow.C_ComponentName = subComponent.Name;
                        subComponentRow.C_LogLevel = subComponent.LogLevel.ToString();
                        // Only application subcomponents carry a lock flag; the driver overload
                        // leaves C_Locked unset.
                        subComponentRow.C_Locked = subComponent.IsLocked;
                        subComponentRow.C_LogFilePath = ""; // only supported for Driver Logs, which we don't support currently anyway in the SE ESDB Client
                        
                        dsLogTool.T_SubComponents.AddT_SubComponentsRow(subComponentRow);
                    }
                }
            }

            return dsLogTool;
        }

        // Call this function to save the Dataset data into the master gkata object
        // that this Tool uses internally
        internal static void SaveDataSet(DSLogTool dataSet, SEAppLogInfo seAppLogInfo)
        {
            // With either argument null the model is left unchanged.
            if (dataSet == null || seAppLogInfo == null)
                return;

            // Enumerate the child table containing subcomponents and update their LogLevel in the source
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            foreach (SELogComponent seLogComponent in seAppLogInfo.LogComponents)
            {
                if (seLogComponent == null)
                    continue;
               
                if (seLogComponent.SubComponents != null)
                {
                    foreach (SELogComponent subComponent in seLogComponent.SubComponents)
                    {
                        if (subComponent == null)
                            continue;

                        // Lookup is by trimmed, case-insensitive subcomponent name across the
                        // whole table, ignoring C_ParentComponentName, so two parents with a
                        // same-named subcomponent both take the level of the first matching row.
                        subComponentRow = FindSubComponentRow(dataSet.T_SubComponents, subComponent.Name);
                        if (subComponentRow != null)
                        {
                            // A grid value that doesn't parse to a level falls back to Fatal for
                            // these components.
                            subComponent.LogLevel = LogComponentHelper.GetLogLevelFromString(subComponentRow.C_LogLevel, enLogLevel.Fatal);
                        }
                    }

                    // Parent level is recomputed only after every child has been updated, so a
                    // parent shown as "multiple selections" is never written back directly;
                    // top-level rows in T_Components are not read here at all.
                    seLogComponent.ReEvaluateLogLevel();
                }
            }
        }
        #endregion // Speech Exec Log Component Info

        #region // Driver Log Component info
        // Call this function to load the data into the DataSet 
        // to be used as datasource
        internal static DSLogTool LoadDataSet(List<DriverLogComponent> driverLogInfos)
        {
            // A null list gives a null DataSet, while an empty list gives an empty one.
            if(driverLogInfos == null)
                return null; // nothing to do

            // Get a new DataSet object
            DSLogTool dsLogTool = new DSLogTool();

            // Dataset has two tables: T_Components and T_SubComponents

            // Fill up the T_Components table
            DSLogTool.T_ComponentsRow componentRow = null;
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            foreach (DriverLogComponent driverLogComponent in driverLogInfos)
            {
                if (driverLogComponent == null)
                    continue;

                // Add top level component first
                componentRow = dsLogTool.T_Components.NewT_ComponentsRow();
                componentRow.C_ComponentName = driverLogComponent.Name;
                componentRow.C_LogLevel = driverLogComponent.LogLevel == enLogLevel.Multiple 
                    ? Resources.SELogToolStrings.TEXT_MULTIPLE_SELECTIONS  
                    : driverLogComponent.LogLevel.ToString();
                // The driver path goes in as it stands; unlike the application overload it is not
                // replaced by an empty string.
                componentRow.C_LogFilePath = driverLogComponent.LogFilePath; // only supported for Driver Log Components

                dsLogTool.T_Components.AddT_ComponentsRow(componentRow);
                
                // Fill up the subcomponent child table also at the same time, 
                // since it has a master-child relationship with T_componnets table
                if (driverLogComponent.SubComponents != null)
                {
                    foreach (DriverLogComponent subComponent in driverLogComponent.SubComponents)
                    {
                        if (subComponent == null)
                            continue;

                        subComponentRow = dsLogTool.T_SubComponents.NewT_SubComponentsRow();
                        subComponentRow.C_ParentComponentName = driverLogComponent.Name;
                        subComponentRow.C_ComponentName = subComponent.Name;
                        subComponentRow.C_LogLevel = subComponent.LogLevel.ToString();
                        subComponentRow.C_LogFilePath = subComponent.LogFilePath; // only supported for Driver Log Components
                        
                        dsLogTool.T_SubComponents.AddT_SubComponentsRow(subComponentRow);
                    }
                }
            }

            return dsLogTool;
        }

        // Call this function to save the Dataset data into the master gkata object
        // that this Tool uses internally
        internal static void SaveDataSet(DSLogTool dataSet, List<DriverLogComponent> driverLogInfos)
        {
            if (dataSet == null || driverLogInfos == null)
                return;

            // Enumerate the child table containing subcomponents and update their LogLevel in the source
            DSLogTool.T_SubComponentsRow subComponentRow = null;

            foreach (DriverLogComponent driverLogComponent in driverLogInfos)
            {
                if (driverLogComponent == null)
                    continue;
               
                if (driverLogComponent.SubComponents != null)
                {
                    foreach (DriverLogComponent subComponent in driverLogComponent.SubComponents)
                    {
                        if (subComponent == null)
                            continue;

                        subComponentRow = FindSubComponentRow(dataSet.T_SubComponents, subComponent.Name);
                        if (subComponentRow != null)
                        {
                            // Unparseable grid values fall back to Off for driver components,
                            // unlike the Fatal fallback used for the application components.
                            subComponent.LogLevel = LogComponentHelper.GetLogLevelFromString(subComponentRow.C_LogLevel, enLogLevel.Off); // Driver Components need to be set to Off, not Fatal as the SpeechExec component
                            // The path is copied as it stands in the row, including an empty one.
                            subComponent.LogFilePath = subComponentRow.C_LogFilePath; // supported for driver log component, but not SpeechExec Componets
                        }
                    }

                    // Level and path are recomputed from the children after the loop; both steps
                    // are skipped when SubComponents is null.
                    driverLogComponent.ReEvaluateLogLevel();
                    driverLogComponent.ReEvaluateLogFilePath(); // supported by dirver log components, but not SpeechExec components
                }
            }
        }
        #endregion // Driver Log Component info

        /// <summary>
        /// Builds a map from parent component name to its subcomponents, read from DSLogTool-shaped
        /// XML; returns null for empty input or on any error.
        /// </summary>
        internal static Dictionary<string, List<LogComponent>> ReadLogComponentAssociationsFromXML(string source)
        {
            // Null or empty text returns null instead of an empty map.
            if (string.IsNullOrEmpty(source))
                return null;

            try
            {
                StringReader stringReader = new StringReader(source);
                DSLogTool dataset = new DSLogTool();

                // Read the data into the dataset
                dataset.ReadXml(stringReader);
                Dictionary<string, List<LogComponent>> results = new Dictionary<string, List<LogComponent>>();

                string sParCompName = "";
                string sCompName = "";
                // Only T_SubComponents is read; any T_Components rows in the XML are ignored, so
                // parents exist only through their children's C_ParentComponentName.
                foreach (DSLogTool.T_SubComponentsRow row in dataset.T_SubComponents.Rows)
                {
                    if (row == null)
                        continue;

                    sParCompName = row.C_ParentComponentName;
                    sCompName = row.C_ComponentName;

                    // put this component in the dictionary
                    if (!results.ContainsKey(sParCompName))
                    {
                        results[sParCompName] = new List<LogComponent>();
                    }
                    
                    // Add the component to the list of components for this driver type
                    if (FindLogComponentInList(results[sParCompName], sCompName) == null)
                    {
                        // Unparseable levels default to Off, and the lock flag is taken from the
                        // XML row.
                        LogComponent logComponent = new LogComponent(
                            sCompName, 
                            LogComponentHelper.GetLogLevelFromString(row.C_LogLevel, enLogLevel.Off),
                            row.C_Locked,
                            null);
                        results[sParCompName].Add(logComponent);
                    }
                }

                return results;
            }
            catch
            {
                return null;
            }
        }

        #region // Private/ Internal methjods
        private static DSLogTool.T_ComponentsRow FindComponentRow(DSLogTool.T_ComponentsDataTable table, string sComponentName)
        {
            if (table == null || string.IsNullOrEmpty(sComponentName))
                return null;

            // Both sides are trimmed and lower-cased before comparing, so "Audio " and "audio"
            // match; the first matching row wins.
            sComponentName = sComponentName.Trim().ToLower();

            foreach (DSLogTool.T_ComponentsRow row in table.Rows)
            {
                if (row == null)
                    continue;
                if (!string.IsNullOrEmpty(row.C_ComponentName) 
                    && row.C_ComponentName.Trim().ToLower() == sComponentName)
                {
                    return row;
                }
            }

            return null;
        }

        private static DSLogTool.T_SubComponentsRow FindSubComponentRow(DSLogTool.T_SubComponentsDataTable table, string sComponentName)
        {
            if (table == null || string.IsNullOrEmpty(sComponentName))
                return null;

            // Same normalization as FindComponentRow; rows with an empty name are never matched.
            sComponentName = sComponentName.Trim().ToLower();

            foreach (DSLogTool.T_SubComponentsRow row in table.Rows)
            {
                if (row == null)
                    continue;
                if (!string.IsNullOrEmpty(row.C_ComponentName) 
                    && row.C_ComponentName.Trim().ToLower() == sComponentName)
                {
                    return row;
                }
            }

            return null;
        }

        private static LogComponent FindLogComponentInList(List<LogComponent> components, string compName)
        {
            // Whitespace-only names return null here, while the row finders above reject only null
            // or empty names.
            if (components == null || string.IsNullOrWhiteSpace(compName))
                return null;

            // Assumes every list entry has a non-null Name.
            return components.FirstOrDefault(x => x.Name.Trim().ToLower() == compName.Trim().ToLower());
        }
        #endregion // Private/ Internal methjods
    }
}
