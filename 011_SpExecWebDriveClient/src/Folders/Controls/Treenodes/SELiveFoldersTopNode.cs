using Infragistics.Win.UltraWinTree;

namespace SpExec.WebDrive.Client.Folders.Controls.Treenodes
{
    /// <summary>
    /// The top node of the cloud folders in the folder tree.
    /// </summary>
    public class SELiveFoldersTopNode : UltraTreeNode
    {
    }
}
