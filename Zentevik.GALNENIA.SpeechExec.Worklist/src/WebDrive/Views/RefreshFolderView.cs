/*
 * Lists the XML files of a folder. For refreshes started in the background, it keeps web drive
 * errors from appearing as message boxes.
 */
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using SpExec.WebDrive.Client.Exceptions;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.WebService;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class RefreshFolderView : WebDriveViewBase, IRefreshFolderView
    {
        private bool _refreshedFromBackground;
        
        public RefreshFolderView(IProgressCallback progressForm, bool refreshedFromBackground = false) : base(progressForm)
        {
            _refreshedFromBackground = refreshedFromBackground;
        }

        public string[] GetXmlFilesInFolder(string path)
        {
            string[] fileNames = null;
            // The names returned by ReadFolder are filtered with a case-sensitive suffix check, so
            // a file ending in ".XML" is not returned.
            DictContWrapper.DictFileMan.ReadFolder(ref fileNames, path, true);
            return fileNames.Where(s => s.EndsWith(".xml")).ToArray();
        }


        protected override void ShowWebDriveErrorSafe(string message)
        {
            // Background refreshes drop the message silently instead of interrupting the user.
            if (!_refreshedFromBackground)
            {
                FormManager.MsgBoxError(message);
            }
        }
    }
}
