using System;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.DictController;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The program's folders and files: the system-wide configuration files in the application
    /// folder, the user's settings file ("&lt;user&gt;.xml") in the user's application data.
    /// </summary>
    public class SpeechExecEnvironment
    {
        public static SpeechExecEnvironment I { get; } = new SpeechExecEnvironment();

        public SpeechExecEnvironment()
        {
            ApplicationDirectory = AppDomain.CurrentDomain.BaseDirectory;
            UserDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Zentevik Speech", "SpeechExec");
            UserName = Environment.UserName;
        }

        public string ApplicationDirectory { get; set; }

        public string UserDataDirectory { get; set; }

        public string UserName { get; set; }

        public string SystemDefaultSettingsFilePath => Path.Combine(ApplicationDirectory, "GALNENIA.SpeechExec.SystemDefaultSettings.xml");

        public string DictationPropertyConfigurationFilePath => Path.Combine(ApplicationDirectory, DictationPropertyConfiguration.DEFAULT_FILE_NAME);

        public string SupportedAudioFormatsFilePath => Path.Combine(ApplicationDirectory, "GALNENIA.SpeechExec.SupportedAudioFormats.xml");

        public string UserSettingsFilePath => Path.Combine(UserDataDirectory, UserName + ".xml");

        /// <summary>
        /// The user's local UI preferences.
        /// </summary>
        public string LocalPreferencesFilePath => Path.Combine(UserDataDirectory, UserName + ".LocalPreferences.xml");
    }
}
