/*
 * Holds the shared constants used across the tool: driver base names, file extensions, registry
 * key names, folder names, INI section and key names, output file names and one buffer size.
 * DriverIniHelper compares incoming driver names against the driver constants to decide which
 * folder an INI file lives in. It also reads and writes the Enable and File keys of the
 * LOGInitSettings section through these names. DiagnosticsWriter takes its report file name from
 * SPEXEC_SYSTEM_INFO.
 */
namespace SpeechExecLogTool.DataHandling
{
    class Constants
    {
        // driver constants 
        internal const string FILE_DRIVER_XPSPDDI = "xpspddi";
        internal const string FILE_DRIVER_XPSPDSS = "xpspdss";
        internal const string FILE_DRIVER_XPSPFIDRV = "xpspfidrv";
        internal const string FILE_DRIVER_XPSPMP3 = "xpspmp3";
        internal const string FILE_DRIVER_XPSPWAVE = "xpspwave";
        internal const string FILE_DRIVER_XPSPWMA = "xpspwma";

        /// <summary>
        /// GetIniFilePath places the INI of any name in this group in the system directory, as it
        /// does for the file drivers above, the conversion module and the MCI audio driver. The
        /// match is made after trimming and ignoring case, and only on the bare name without
        /// ".ini".
        /// </summary>
        internal const string MCI_CONTROL_DRIVER_XMCIPSPCT = "xmcipspct";
        internal const string MCI_CONTROL_DRIVER_XPSPUSBCT = "xpspusbct";

        internal const string CONVERSION_MODULE_SPEECHEXEC_SPCAPI = "SpeechExecSpcapi";

        internal const string MCI_AUDIO_DRIVER_XMCIPSPWA = "xmcipspwa";
        /// <summary>
        /// AUDIO_COM_SMEXAUDIO and DPM_CONTROL_FILES_DPMCTRL are routed by GetIniFilePath to the
        /// shared components directory instead of the system directory.
        /// </summary>
        internal const string AUDIO_COM_SMEXAUDIO = "SmExAudio";
        internal const string DPM_CONTROL_FILES_DPMCTRL = "DPMCtrl";

        // file type constants
        internal const string EXTENSION_LOG = ".log";
        internal const string EXTENSION_XML = ".xml";
        internal const string EXTENSION_DLL = ".dll";
        internal const string EXTENSION_EXE = ".exe";
        /// <summary>
        /// GetIniFilePath and LoadLogComponentFromIniFile strip this extension and add it back, so
        /// a driver named with or without ".ini" resolves to the same file.
        /// </summary>
        internal const string EXTENSION_INI = ".ini";

        internal const string SE_ROOT_REGKEY = @"SOFTWARE\Zentevik Speech\SpeechExec";
        internal const string SE_REGKEY_D = "Dictate";
        internal const string SE_REGKEY_T = "Transcribe";
        internal const string SE_REGKEY_PD = "ProDictate";
        internal const string SE_REGKEY_PT = "ProTranscribe";
        internal const string SE_REGKEY_ED = "EnterpriseDictate";
        internal const string SE_REGKEY_ET = "EnterpriseTranscribe";

        // SPEECHEXEC
        internal const string SE_REGKEY_SEE_ROOT = "SEE_Root";

        internal const string SE_REGKEY_DICT_PROP_CFG = "DictationCfgFile";
        internal const string SE_REGKEY_SYS_DEF_FILE = "SystemDefFile";
        internal const string SE_REGKEY_USER_CFG_DIR = "UserCfgDir";
        internal const string SE_REGKEY_SETUP = "Setup";
        internal const string SE_REGKEY_PATH = "Path";

        // directories
        internal const string DIR_ZENTEVIK_SPEECH_SHARED_COMPONENTS = @"Zentevik Speech Shared\Components";
        internal const string DIR_ZENTEVIK_SPEECH_SPEECHEXEC = @"Zentevik Speech\SpeechExec";
        internal const string LOG_FOLDER_NAME = "Log";

        // others
        internal const string DOUBLE_BACKSLASH = @"\";

        /// <summary>
        /// DriverIniHelper reads Enable from the LOGInitSettings section and treats only "yes" as
        /// logging on, ignoring case and surrounding spaces, so "true" or "1" count as off. On save
        /// it writes back "yes" for the Detail level and "no" for every other level.
        /// </summary>
        internal const string INI_CONTENT_TEXT_ENABLE = "Enable";
        internal const string INI_CONTENT_TEXT_ENABLED = "Enabled";
        internal const string INI_CONTENT_TEXT_YES = "yes";
        internal const string INI_CONTENT_TEXT_NO = "no";
        internal const string INI_CONTENT_TEXT_TRUE = "true";
        internal const string INI_CONTENT_TEXT_FALSE = "false";
        internal const string INI_CONTENT_TEXT_LOGGING_ENABLED = "LoggingEnabled";
        internal const string INI_CONTENT_TEXT_LOG_DIRECTORY = "LogDirectory";
        internal const string INI_CONTENT_TEXT_FILE = "File";
        internal const string INI_CONTENT_TEXT_LOGGER = "logger";
        internal const string INI_CONTENT_TEXT_PARAM = "param";
        internal const string INI_CONTENT_TEXT_NAME = "name";
        internal const string INI_CONTENT_TEXT_CATEGORY = "category";
        internal const string INI_CONTENT_TEXT_PRIORITY = "priority";
        internal const string INI_CONTENT_TEXT_VALUE = "value";

        internal const string INI_CONTENT_TEXT_PRIORITY_VALUE_FATAL = "FATAL";

        /// <summary>
        /// Section that holds both the Enable flag and the File path in a driver INI. Section names
        /// are compared trimmed and case-insensitively when the template is filled.
        /// </summary>
        internal const string INI_CONTENT_TEXT_SECTION_NAME_LOG_INIT_SETTINGS = "LOGInitSettings";

        internal const string INI_CONTENT_TEXT_SECTION_NAME_LOG_SYSTEM = "LogSystem";
        internal const string INI_CONTENT_TEXT_SECTION_NAME_ALL_AUDIO_CONTROL = "all audio control";

        internal const string INI_CONTENT_TEXT_APPEND_TO_FILE = "AppendToFile";
        internal const string INI_CONTENT_TEXT_LAYOUT = "layout";

        // file names (incl. extensions unless stated otherwise)
        internal const string SPEXEC_LOGCONFIG_FILENAME = "SpeechExecLog.config";
        internal const string SPEXEC_LOG_FILES_ZIP_NAME = "SpeechExecLogFiles.zip";
        /// <summary>
        /// DiagnosticsWriter.WriteFile creates this file in the chosen output folder and overwrites
        /// any earlier report of the same name.
        /// </summary>
        internal const string SPEXEC_SYSTEM_INFO = "SpeechExecSystemInfo.txt";
        internal const string SYS_DEF_FILE_NAME = "GALNENIA.SpeechExec.SystemDefaultSettings.xml";
        internal const string DICT_PROP_XML_FILE_NAME = "GALNENIA.SpeechExec.DictationPropConfiguration.xml";

        /// <summary>
        /// Used as the StringBuilder capacity and as nSize for GetPrivateProfileString. A value
        /// longer than the buffer comes back truncated by the Win32 call.
        /// </summary>
        internal const int BUFFER_SIZE = 1024;

        internal const string COMMAND_LINE_PARAM_APPLY = "/apply";

        internal const string SE_COMPONENT_NAME_APP_NAME = "@app_name";
        internal const string COMPONENT_NAME_AUDIO_COM = "AudioCOM";
    }
}
