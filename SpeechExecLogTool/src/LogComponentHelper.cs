/*
 * A lazily created single instance that builds, once, the log component trees for every installed
 * application and every driver. Construction first reads two XML association resources; in each, a
 * key becomes a top-level component and its value lists templates for the children. Application
 * trees take their levels from each application's log config file, or defaults when there is none,
 * and driver components are loaded from INI files. Callers then look trees up by application type
 * or name, save driver settings back, and gather the paths of existing log files.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpeechExecLogTool;
using SpeechExecLogTool.Properties;
using SpeechExecLogTool.DataHandling;
using SpeechExecLogTool.DataSets;

namespace SpeechExecLogTool.DataHandling
{
    class LogComponentHelper
    {
        #region singleton creation of this instance
        private static LogComponentHelper m_Inst;

        /// <summary>
        /// Created on first access. The constructor reads resources, config and INI files; if it
        /// throws, m_Inst stays null and the next access tries again.
        /// </summary>
        internal static LogComponentHelper I
        {
            get
            {
                if (m_Inst == null) m_Inst = new LogComponentHelper();
                return m_Inst;
            }
        }
        #endregion

        #region Members

        private List<SEAppLogInfo> m_seAppLogInfos;

        /// <summary>
        /// Static, yet filled by the instance constructor; keys are top-level component names and
        /// values are child templates.
        /// </summary>
        private static Dictionary<string, List<LogComponent>> SELogComponentAssociations;
        private static Dictionary<string, List<LogComponent>> DriverLogComponentAssociations;

        private List<DriverLogComponent> m_driverLogInfos;

        #endregion Members

        #region Constructor
        /// <summary>
        /// Order matters: both creation steps enumerate the association dictionaries that the first
        /// call loads.
        /// </summary>
        private LogComponentHelper()
        {
            CreateLogComponentAssociations();
            CreateSEAppLogInfoForAllApplication();
            CreateDriverLogComponents();
        }
        #endregion Constructor

        #region ConversionMethods
        /// <summary>
        /// Matches by enum name, ignoring case. Returns null for an application type that was not
        /// found at startup, because such types get no entry.
        /// </summary>
        internal SEAppLogInfo GetSEAppLogInfoForAppType(SEApplicationType appType)
        {
            foreach (SEAppLogInfo appLogInfo in m_seAppLogInfos)
            {
                if (appLogInfo != null && appLogInfo.AppInfo != null)
                {
                    if (appLogInfo.AppInfo.AppType.ToString().Trim().ToLower() == appType.ToString().Trim().ToLower()) return appLogInfo;
                }
            }
            return null;
        }

        /// <summary>
        /// Searches only the top-level entries, which are the association groups; individual
        /// drivers sit in their SubComponents. Blank names and no match give null.
        /// </summary>
        internal DriverLogComponent GetDriverLogInfo(string sDriverName)
        {
            if (string.IsNullOrEmpty(sDriverName)) return null;
            sDriverName = sDriverName.Trim().ToLower();
            foreach (DriverLogComponent d in m_driverLogInfos)
            {
                if (d != null && d.Name != null && d.Name.Trim().ToLower() == sDriverName)
                    return d;
            }
            return null;
        }

        /// <summary>
        /// Matches names without regard to case; null, empty or unrecognized text yields
        /// defaultValue.
        /// </summary>
        internal static enLogLevel GetLogLevelFromString(string sLogLevel, enLogLevel defaultValue)
        {
            if (!string.IsNullOrEmpty(sLogLevel))
            {
                sLogLevel = sLogLevel.Trim().ToLower();
                foreach (enLogLevel l in Enum.GetValues(typeof(enLogLevel)))
                {
                    if (l.ToString().Trim().ToLower() == sLogLevel) return l;
                }
            }
            return defaultValue;
        }

        /// <summary>
        /// Saves every driver under each group to its INI file. A driver that fails is reported as
        /// "name (ini path)" and the rest still run, so an empty result means every save succeeded.
        /// </summary>
        internal string[] SaveDriverLogComponents()
        {
            List<string> retList = new List<string>();
            foreach (var d in LogComponentHelper.I.DriverLogComponents)
            {
                if (d != null && d.SubComponents != null)
                {
                    foreach (DriverLogComponent driverLogInfo in d.SubComponents)
                    {
                        try
                        {
                            DriverIniHelper.I.SaveLogComponentToIniFile(driverLogInfo);
                        }
                        catch
                        {
                            retList.Add(string.Format("{0} ({1})", driverLogInfo.Name, DriverIniHelper.I.GetIniFilePath(driverLogInfo.Name)));
                        }
                    }
                }
            }

            return retList.ToArray();
        }

        /// <summary>
        /// Gathers the application's resolved log path first, then each driver's log file. A null
        /// seAppLogInfo skips the application entry; files that do not exist are left out and
        /// duplicates are not removed.
        /// </summary>
        internal System.Collections.Specialized.StringCollection CollectLogFiles(SEAppLogInfo seAppLogInfo)
        {
            var ret = new System.Collections.Specialized.StringCollection();
            var sSELogFilePath = (seAppLogInfo == null) ? "" : Helper.ResolvePath(seAppLogInfo.LogFilePath, seAppLogInfo.AppInfo.AppType);
            if (Helper.FileExists(sSELogFilePath)) ret.Add(sSELogFilePath);

            string sDriverLogFile = "";
            foreach (var d in LogComponentHelper.I.DriverLogComponents)
            {
                if (d != null && d.SubComponents != null)
                {
                    foreach (DriverLogComponent driverLogInfo in d.SubComponents)
                    {
                        if (driverLogInfo != null)
                        {
                            sDriverLogFile = driverLogInfo.LogFilePath;
                            try
                            {
                                if (Helper.FileExists(sDriverLogFile)) ret.Add(sDriverLogFile);
                            }
                            catch { }
                        }
                    }
                }
            }
            return ret;
        }
        #endregion ConversionMethods

        #region Initialization
        private void CreateLogComponentAssociations()
        {
            SELogComponentAssociations = DSLogToolWrapper.ReadLogComponentAssociationsFromXML(global::SpeechExecLogTool.Properties.Resources.SELogComponents);
            DriverLogComponentAssociations = DSLogToolWrapper.ReadLogComponentAssociationsFromXML(global::SpeechExecLogTool.Properties.Resources.DriverLogComponents);
        }

        private void CreateSEAppLogInfoForAllApplication()
        {
            m_seAppLogInfos = new List<SEAppLogInfo>();

            SEAppLogInfo infoForApp = null;
            foreach (SEApplicationType appType in Enum.GetValues(typeof(SEApplicationType)))
            {
                infoForApp = CreateSEAppLogInfoForAppType(appType);
                if (infoForApp != null) m_seAppLogInfos.Add(infoForApp);
            }
        }

        private SEAppLogInfo CreateSEAppLogInfoForAppType(SEApplicationType appType)
        {
            var appInfo = SysInfo.I.GetSpeechExecApplication(appType);
            if (appInfo == null) return null;

            // ApplicationDir is joined by plain concatenation, so it must already end with a
            // separator. A null result switches to defaults and leaves the log file path empty.
            var settings = SELogConfigHelper.LoadSELogConfigFile(appInfo.ApplicationDir + "SpeechExecLog.config");

            List<SELogComponent> logComponents = null;

            string sLogFilePath = "";

            if (settings == null)
            {
                logComponents = CreateDefaultSELogComponents(appType);
            }
            else
            {
                logComponents = new List<SELogComponent>();

                List<LogComponent> subComponentTemplates = null;
                List<LogComponent> subComponents = null;

                string sName = "";

                enLogLevel logLevel = enLogLevel.Fatal;
                // The "File" value is kept unresolved; placeholders such as %TEMP% are expanded
                // later by Helper.ResolvePath.
                sLogFilePath = settings.ContainsKey("File") ? settings["File"] : "";

                foreach (var item in SELogComponentAssociations)
                {
                    subComponents = null;
                    subComponentTemplates = item.Value;
                    if (subComponentTemplates != null && subComponentTemplates.Count > 0)
                    {
                        subComponents = new List<LogComponent>();
                        foreach (var subTemplate in subComponentTemplates)
                        {
                            if (!string.IsNullOrEmpty(subTemplate.Name))
                            {
                                // The "@app_name" template stands for the application itself, so
                                // its child is named after the application type, e.g. SEEDict.
                                if (subTemplate.Name.Trim().ToLower() == "@app_name".Trim().ToLower())
                                    sName = appType.ToString();
                                else
                                    sName = subTemplate.Name;

                                // Locked templates keep their template level. Others read the
                                // setting keyed by the resolved name and fall back to Fatal when
                                // it is missing or unrecognized.
                                if (subTemplate.IsLocked)
                                    logLevel = subTemplate.LogLevel;
                                else
                                    logLevel = GetLogLevelFromString(settings.ContainsKey(sName) ? settings[sName] : null, enLogLevel.Fatal);

                                subComponents.Add(new SELogComponent(sName, logLevel, subTemplate.IsLocked, null));
                            }
                        }
                    }
                    // The Fatal passed here is replaced by the children's combined level whenever
                    // subComponents is non-empty, because the LogComponent constructor recomputes
                    // it.
                    logComponents.Add(new SELogComponent(item.Key, enLogLevel.Fatal, subComponents));
                }
            }

            return new SEAppLogInfo(appInfo, sLogFilePath, logComponents);
        }

        /// <summary>
        /// Follows the same steps as the settings path but without a config file: locked templates
        /// keep their level and all others start at Fatal.
        /// </summary>
        private List<SELogComponent> CreateDefaultSELogComponents(SEApplicationType appType)
        {
            var retVal = new List<SELogComponent>();

            List<LogComponent> subComponents = null;
            List<LogComponent> subComponentTemplates = null;

            string sName = "";

            foreach (var item in SELogComponentAssociations)
            {
                subComponents = null;
                subComponentTemplates = item.Value;
                if (subComponentTemplates != null && subComponentTemplates.Count > 0)
                {
                    subComponents = new List<LogComponent>();
                    foreach (var subTemplate in subComponentTemplates)
                    {
                        if (!string.IsNullOrEmpty(subTemplate.Name))
                        {
                            if (subTemplate.Name.Trim().ToLower() == "@app_name".Trim().ToLower())
                                sName = appType.ToString();
                            else
                                sName = subTemplate.Name;

                            subComponents.Add(new SELogComponent(sName, (subTemplate.IsLocked ? subTemplate.LogLevel : enLogLevel.Fatal), subTemplate.IsLocked, null));
                        }
                    }
                }
                retVal.Add(new SELogComponent(item.Key, enLogLevel.Fatal, subComponents));
            }

            return retVal;
        }

        /// <summary>
        /// Each template name is loaded from its driver's INI file, and drivers that load as null
        /// are left out, so a group can end up with an empty child list. Groups carry an empty log
        /// file path.
        /// </summary>
        private void CreateDriverLogComponents()
        {
            var driverLogInfos = new List<DriverLogComponent>();

            DriverLogComponent driver = null;

            List<LogComponent> subComponents = null;
            List<LogComponent> subComponentTemplates = null;

            foreach (var item in DriverLogComponentAssociations)
            {
                subComponents = null;
                subComponentTemplates = item.Value;
                if (subComponentTemplates != null && subComponentTemplates.Count > 0)
                {
                    subComponents = new List<LogComponent>();
                    foreach (var subTemplate in subComponentTemplates)
                    {
                        if (!string.IsNullOrEmpty(subTemplate.Name))
                        {
                            driver = DriverIniHelper.I.LoadLogComponentFromIniFile(subTemplate.Name);
                            if (driver != null)
                            {
                                subComponents.Add(driver);
                            }
                        }
                    }
                }
                driverLogInfos.Add(new DriverLogComponent(item.Key, enLogLevel.Fatal, "", subComponents));
            }

            m_driverLogInfos = driverLogInfos;
        }
        #endregion Initialization

        #region Properties
        /// <summary>
        /// Returns the same list built at construction on every call, so changes to it show up in
        /// later saves and file collection.
        /// </summary>
        internal List<DriverLogComponent> DriverLogComponents
        {
            get
            {
                return m_driverLogInfos;
            }
        }
        #endregion Properties
    }
}
