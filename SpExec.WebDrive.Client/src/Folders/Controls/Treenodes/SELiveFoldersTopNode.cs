using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Treenodes;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>
    /// The top node of the cloud folders in the folder tree.
    /// </summary>
    public class SELiveFoldersTopNode : TreeNodeBase
    {
    }
}
