namespace Zentevik.GALNENIA.SpeechExec.Worklist.Resources
{
    /// <summary>
    /// Texts that depend on the role the Worklist runs in.
    /// </summary>
    internal static class WLResourcesHelper
    {
        /// <summary>The program's title for the author or the transcriptionist role.</summary>
        internal static string FORM_TITLE_APP_ROLE_SPECIFIC
        {
            get { return RoleInfo.IsAuthor ? WLStrings.FORM_TITLE_APP_AUTHOR : WLStrings.FORM_TITLE_APP_TRANSCRIPTION; }
        }
    }
}
