using System.IO;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.UICommon.Forms
{
    /// <summary>A help file (in a directory) whose topics the windows open by their help id.</summary>
    public class HelpWrapper
    {
        public HelpWrapper(string helpFileDirectory, string helpFileName)
        {
            HelpFile = Path.Combine(helpFileDirectory ?? "", helpFileName);
        }

        /// <summary>The full path of the help file.</summary>
        public string HelpFile { get; }

        /// <summary>Opens the topic with the given id.</summary>
        public void Show(int helpId)
        {
            System.Windows.Forms.Help.ShowHelp(null, HelpFile, HelpNavigator.TopicId, helpId.ToString());
        }

        /// <summary>Opens the contents of the help file.</summary>
        public void ShowContents()
        {
            System.Windows.Forms.Help.ShowHelp(null, HelpFile, HelpNavigator.TableOfContents);
        }
    }
}
