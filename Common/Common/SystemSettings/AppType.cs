using SpExec.Common.Environment;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The role the program runs in, as the settings read it.
    /// </summary>
    public class AppType
    {
        public static AppType I { get; } = new AppType();

        public bool IsAuthor => ApplicationInfo.I.Role == Role.Author;
    }
}
