using Microsoft.Win32;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// Settings of the machine the program reads from the registry: the default e-mail program,
    /// the control panel applet of the sound devices, and the program's user interface language.
    /// </summary>
    public class CommonRegistrySettings
    {
        private const string MAIL_CLIENTS_KEY = @"SOFTWARE\Clients\Mail";

        public static CommonRegistrySettings CommonInstance { get; } = new CommonRegistrySettings();

        /// <summary>The name of the default e-mail program; empty when none is registered.</summary>
        public string DefaultEmailProgramName
        {
            get
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(MAIL_CLIENTS_KEY) ?? Registry.LocalMachine.OpenSubKey(MAIL_CLIENTS_KEY))
                {
                    return key?.GetValue("") as string ?? "";
                }
            }
        }

        /// <summary>The control panel applet of the sounds and audio devices.</summary>
        public string SoundsAndAudioDevicesControl
        {
            get { return "mmsys.cpl"; }
        }

        /// <summary>The two-letter name of the program's user interface language.</summary>
        public string UILanguage
        {
            get { return CultureInfoManager.CurrentSpeechExecCultureInfo.TwoLetterISOLanguageName; }
        }
    }
}
