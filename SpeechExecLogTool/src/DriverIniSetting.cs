/*
 * Holds one INI value to write: its section (AppName), key and value, all set once in the
 * constructor and read-only afterwards. CreateIniContent matches AppName and KeyName against the
 * template, trimmed and ignoring case, and skips a setting whose AppName or KeyName is null or
 * empty.
 */
namespace SpeechExecLogTool.DataHandling
{
    class DriverIniSetting
    {
        private string m_sAppName;
        private string m_sKeyName;
        private string m_sValue;

        internal DriverIniSetting(string sAppName, string sKeyName, string sValue)
        {
            m_sAppName = sAppName;
            m_sKeyName = sKeyName;
            m_sValue = sValue;
        }

        internal string AppName
        {
            get { return m_sAppName; }
        }

        internal string KeyName
        {
            get { return m_sKeyName; }
        }

        internal string Value
        {
            get { return m_sValue; }
        }
    }
}
