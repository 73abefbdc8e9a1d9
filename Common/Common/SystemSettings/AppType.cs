using SpExec.Common.Environment;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The kind of installation the program runs as.
    /// </summary>
    public sealed class AppType
    {
        public static AppType I { get; } = new AppType();

        /// <summary>
        /// True for an author installation, false for a transcriptionist one.
        /// </summary>
        public bool IsAuthor => ApplicationInfo.I.Role == Role.Author;
    }
}
