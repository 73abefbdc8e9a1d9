/*
 * Carries the log-on type that GroupSettingsManager reads from its file.
 */
namespace Zentevik.GALNENIA.SpeechExec.Common.GroupSettings
{
    public class LoginSettings
    {
        public LoginTypeEnum LoginType { get; set; }
    }
}
