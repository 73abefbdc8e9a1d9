using System;
using System.Collections.Generic;
using SpeechExecLogTool.Resources;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// This is the equivalent of a LogComponent class, however, the log file path is a single non-editable field.
    /// This class added a field that contains the log file path setting
    /// </summary>
    class DriverLogComponent : LogComponent
    {
        /// <summary>
        /// Holds a log file path, and for a parent component a summary of its children's folders.
        /// </summary>
        private string m_sLogFilePath = "";

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="sName"></param>
        /// <param name="logLevel"></param>
        /// <param name="subComponents"></param>
        internal DriverLogComponent(string sName, enLogLevel logLevel, string sLogFilePath, List<LogComponent> subComponents):
            base (sName, logLevel, subComponents)
        {
            m_sLogFilePath = sLogFilePath;
            ReEvaluateLogFilePath();
        }

        /// <summary>
        /// Update the Log file path after getting the information from the sub components
        /// </summary>
        internal void ReEvaluateLogFilePath()
        {
            // if no sub components, just use the current file path value. This should be set in the constructor.
            if (m_subComponents == null || m_subComponents.Count <= 0)
            {
                return;
            }

            string sLogFilePath = "";
            bool bDoFirstCheck = true;
            // iterate all sub components
            foreach (DriverLogComponent logComp in m_subComponents)
            {
                // validation
                if (logComp != null)
                {
                    if (logComp.LogFilePath == null)
                    {
                        logComp.LogFilePath = "";
                    }

                    // first check, copy the path
                    if (bDoFirstCheck)
                    {
                        sLogFilePath = Helper.GetDirectoryName(logComp.LogFilePath);
                        bDoFirstCheck = false;
                    }
                    // succeeding checks
                    else if (sLogFilePath.Trim().ToLower() != (Helper.GetDirectoryName(logComp.LogFilePath)).Trim().ToLower())
                    {
                        // a difference was detected. This means there is a multi selection.
                        sLogFilePath = SELogToolStrings.TEXT_MULTIPLE_PATH_SELECTIONS;
                    }
                }
            }

            // set log path
            m_sLogFilePath = sLogFilePath;
        }

        internal string LogFilePath
        {
            get { return m_sLogFilePath; }
            // Never null, so callers can Trim and compare without a null check.
            set { m_sLogFilePath = value == null ? "" : value; }
        }
    }
}
