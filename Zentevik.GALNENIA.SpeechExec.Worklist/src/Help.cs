using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist
{
    /// <summary>The Worklist's help file, in the program directory of the current language.</summary>
    internal class Help : HelpWrapper
    {
        internal const string HELP_FILE_NAME = "SpeechExec.chm";

        /// <summary>The help topic of the main window.</summary>
        internal const int HELP_ID_WORKLISTWINDOW = 1;

        private static Help m_instance;

        private Help() : base(DirectoryHelper.getSpeechExecAppDirectoryForActualLanguage(), HELP_FILE_NAME)
        {
        }

        internal static Help I => m_instance ?? (m_instance = new Help());
    }
}
