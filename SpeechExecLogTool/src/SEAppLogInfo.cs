/*
 * Bundles one application's info, its configured log file path and its log component tree, as
 * built by LogComponentHelper. The path is stored as read, possibly with placeholders, and is
 * resolved only when log files are collected.
 */
using System.Collections.Generic;

namespace SpeechExecLogTool.DataHandling
{
    class SEAppLogInfo
    {
        #region Members
        private ApplicationInfo m_appInfo;
        private List<SELogComponent> m_logComponents;

        private string m_sLogFilePath = "";

        #endregion Members

        #region Constructors

        internal SEAppLogInfo(ApplicationInfo appInfo, string sLogFilePath, List<SELogComponent> logComponents)
        {
            m_appInfo = appInfo;
            m_sLogFilePath = sLogFilePath;
            m_logComponents = logComponents;
        }

        #endregion Constructors

        #region Properties

        internal string ApplicationName
        {
            get
            {
                // Empty when no application info is attached, otherwise the application type name.
                return (m_appInfo != null) ? m_appInfo.AppType.ToString() : "";
            }
        }

        internal ApplicationInfo AppInfo
        {
            get
            {
                return m_appInfo;
            }
        }

        /// <summary>
        /// Settable so the path can change after loading; nothing here checks or expands it.
        /// </summary>
        internal string LogFilePath
        {
            get
            {
                return m_sLogFilePath;
            }
            set
            {
                m_sLogFilePath = value;
            }
        }

        internal List<SELogComponent> LogComponents
        {
            get
            {
                return m_logComponents;
            }
        }

        #endregion Properties
    }
}
