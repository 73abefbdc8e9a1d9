/*
 * Answers questions about this machine and its installed SpeechExec applications through one
 * shared instance, I, which is created on first use. GetSpeechExecApplication maps an application
 * type to its registry key under HKEY_LOCAL_MACHINE and builds an ApplicationInfo from that key's
 * values. The remaining properties read Environment each time they are called.
 */
using System;
using System.IO;
using Microsoft.Win32;

namespace SpeechExecLogTool.DataHandling
{
    /// <summary>
    /// Facts about this machine and the SpeechExec applications installed on it (read from the
    /// registry under Constants.SE_ROOT_REGKEY). Folder paths end with a backslash.
    /// </summary>
    internal class SysInfo
    {
        private static SysInfo m_Inst;

        internal static SysInfo I
        {
            get
            {
                if (m_Inst == null) m_Inst = new SysInfo();
                return m_Inst;
            }
        }

        /// <summary>
        /// Null when the application has no registry key or no setup path.
        /// </summary>
        internal ApplicationInfo GetSpeechExecApplication(SEApplicationType appType)
        {
            // The key path is the root key, then Constants.DOUBLE_BACKSLASH, then the
            // application's key name. A missing key means the application is not installed.
            using (RegistryKey appKey = Registry.LocalMachine.OpenSubKey(Constants.SE_ROOT_REGKEY + Constants.DOUBLE_BACKSLASH + GetRegistryKeyName(appType)))
            {
                if (appKey == null) return null;

                string sPath;
                using (RegistryKey setupKey = appKey.OpenSubKey(Constants.SE_REGKEY_SETUP))
                {
                    // A missing Setup subkey, or a Path value that is not a string, gives null,
                    // and the next check turns that into a null result.
                    sPath = (setupKey == null) ? null : setupKey.GetValue(Constants.SE_REGKEY_PATH) as string;
                }
                if (string.IsNullOrEmpty(sPath)) return null;

                // Values missing from the key default to the empty string. The user configuration
                // file is the current user's name plus the XML extension inside this folder, and
                // it stays empty when no folder is set.
                string sUserCfgDir = appKey.GetValue(Constants.SE_REGKEY_USER_CFG_DIR, "") as string;
                return new ApplicationInfo
                {
                    AppType = appType,
                    ApplicationDir = Helper.AddMissingBackslash(sPath),
                    SEERootDir = appKey.GetValue(Constants.SE_REGKEY_SEE_ROOT, "") as string,
                    DictConfigFile = appKey.GetValue(Constants.SE_REGKEY_DICT_PROP_CFG, "") as string,
                    SysDefaultFile = appKey.GetValue(Constants.SE_REGKEY_SYS_DEF_FILE, "") as string,
                    UserCfgFile = string.IsNullOrEmpty(sUserCfgDir) ? "" : Path.Combine(sUserCfgDir, CurrentUserName + Constants.EXTENSION_XML)
                };
            }
        }

        private static string GetRegistryKeyName(SEApplicationType appType)
        {
            switch (appType)
            {
                case SEApplicationType.SEDict: return Constants.SE_REGKEY_D;
                case SEApplicationType.SETrans: return Constants.SE_REGKEY_T;
                case SEApplicationType.SEPDict: return Constants.SE_REGKEY_PD;
                case SEApplicationType.SEPTrans: return Constants.SE_REGKEY_PT;
                case SEApplicationType.SEEDict: return Constants.SE_REGKEY_ED;
                // SEETrans, and any value outside the enum, fall through to the last key name.
                default: return Constants.SE_REGKEY_ET;
            }
        }

        internal string SystemDir
        {
            get { return Helper.AddMissingBackslash(Environment.SystemDirectory); }
        }

        internal string CommonFilesDir
        {
            get { return Helper.AddMissingBackslash(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles)); }
        }

        internal string ZentevikSpeechSharedComponentsDir
        {
            // CommonFilesDir already ends with a backslash, so the folder constant is appended
            // directly.
            get { return Helper.AddMissingBackslash(CommonFilesDir + Constants.DIR_ZENTEVIK_SPEECH_SHARED_COMPONENTS); }
        }

        internal string CPU
        {
            // Gives the processor identifier followed by the logical processor count in
            // parentheses.
            get { return Environment.GetEnvironmentVariable("PROCESSOR_IDENTIFIER") + " (" + Environment.ProcessorCount + ")"; }
        }

        internal string OSVersion
        {
            get { return Environment.OSVersion.VersionString; }
        }

        internal string OSVersionNumber
        {
            get { return Environment.OSVersion.Version.ToString(); }
        }

        internal string CurrentUserName
        {
            get { return Environment.UserName; }
        }

        internal string ApplicationFolder
        {
            // Returned as Environment gives it, without AddMissingBackslash.
            get { return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData); }
        }

        internal string LocalApplicationFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }
    }
}
