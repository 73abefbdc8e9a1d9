using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Shared;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>
    /// The role the Worklist runs in (author or transcriptionist), from the application info.
    /// </summary>
    internal static class RoleInfo
    {
        internal static bool IsAuthor
        {
            get { return ApplicationInfo.I.Role == Role.Author; }
        }

        internal static bool IsTranscriptionist
        {
            get { return ApplicationInfo.I.Role == Role.Transcriptionist; }
        }

        internal static enWorklistUserRoleEnum UserRole
        {
            get { return IsAuthor ? enWorklistUserRoleEnum.Author : enWorklistUserRoleEnum.Typist; }
        }

        /// <summary>
        /// The role as the settings and local preferences store it.
        /// </summary>
        internal static int UserRoleAsInt
        {
            get { return (int)UserRole; }
        }
    }
}
