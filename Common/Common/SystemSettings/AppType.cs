using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Common.SystemSettings
{
    /// <summary>
    /// The role the program runs in, as the settings read it.
    /// </summary>
    public class AppType
    {
        public static AppType I { get; } = new AppType();

        public bool IsAuthor => ApplicationInfo.I.Role == Role.Author;

        /// <summary>
        /// The Worklist's kind from the application level: the cloud-only SpeechLive client, the
        /// Standard edition, else the full application.
        /// </summary>
        public WorklistAppType WorklistAppType
        {
            get
            {
                if (ApplicationInfo.I.Level == ApplicationLevel.SpeechLive)
                {
                    return WorklistAppType.Live;
                }
                return ApplicationInfo.I.IsStandard ? WorklistAppType.Standard : WorklistAppType.FullApp;
            }
        }
    }
}
