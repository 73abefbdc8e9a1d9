/*
 * Lets dictation files from outside be dropped onto folder nodes of DictationFoldersTree controls.
 * attachControl hooks a tree's drag events to the one shared instance. Both handlers call
 * getDropTarget, which accepts only file drops over a PhysFolderNode whose FolderType is not in
 * the tree's disabled set. Drag-over picks the cursor effect, and the drop copies or moves the
 * allowed files into the folder and then refreshes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Dropping dictation files on a folder of the folder trees: only physical folders whose type
    /// is not disabled take a drop (moved with Shift, copied otherwise).
    /// </summary>
    internal class TreeDragDropController
    {
        private static readonly TreeDragDropController s_instance = new TreeDragDropController();
        /// <summary>
        /// The folder types to refuse, kept per tree. A tree with no entry refuses no type, so
        /// filtering by type starts only after AttachDisabledDragDropFolderTypes has run for that
        /// tree.
        /// </summary>
        private readonly Dictionary<DictationFoldersTree, HashSet<FolderType>> m_disabledFolderTypes = new Dictionary<DictationFoldersTree, HashSet<FolderType>>();

        internal static TreeDragDropController I => s_instance;

        internal void attachControl(DictationFoldersTree tree)
        {
            Trace.LogEnter("TreeDragDropController", "attachControl", "{0}", tree.Name);
            tree.AllowDrop = true;
            tree.DragOver += onDragOver;
            tree.DragDrop += onDragDrop;
        }

        /// <summary>Notes the types of the tree's folders that are no physical folders: they take no drop.</summary>
        internal void AttachDisabledDragDropFolderTypes(DictationFoldersTree tree)
        {
            // Takes the nodes present now, so call it after the tree is filled; a later call
            // replaces the set. A physical folder whose type some non-physical node also has is
            // refused as well.
            m_disabledFolderTypes[tree] = new HashSet<FolderType>(allNodes(tree.Nodes).OfType<FolderNodeBase>().Where(n => !(n is PhysFolderNode)).Select(n => n.FolderType));
        }

        /// <summary>The folder a drop at the screen point would go to, or null when it takes no drop.</summary>
        internal FolderNodeBase getDropTarget(DictationFoldersTree tree, System.Drawing.Point screenPoint, IDataObject data)
        {
            if (data == null || !data.GetDataPresent(DataFormats.FileDrop)) return null;
            FolderNodeBase node = tree.GetNodeFromPoint(tree.PointToClient(screenPoint)) as FolderNodeBase;
            // The "as" above gives null over empty space or a non-folder node, and this test
            // rejects that as well as non-physical folders.
            if (!(node is PhysFolderNode)) return null;
            HashSet<FolderType> disabled;
            if (m_disabledFolderTypes.TryGetValue(tree, out disabled) && disabled.Contains(node.FolderType)) return null;
            return node;
        }

        private void onDragOver(object sender, DragEventArgs e)
        {
            FolderNodeBase target = getDropTarget((DictationFoldersTree)sender, new System.Drawing.Point(e.X, e.Y), e.Data);
            // Bit 4 of KeyState is the Shift key, so a Shift-drag moves and any other drag copies.
            e.Effect = target == null ? DragDropEffects.None : ((e.KeyState & 4) != 0 ? DragDropEffects.Move : DragDropEffects.Copy);
        }

        private void onDragDrop(object sender, DragEventArgs e)
        {
            Trace.LogEnter("TreeDragDropController", "onDragDrop");
            // The target is checked again at the drop; the move flag below reuses the effect set
            // by the last drag-over.
            PhysFolderNode target = getDropTarget((DictationFoldersTree)sender, new System.Drawing.Point(e.X, e.Y), e.Data) as PhysFolderNode;
            if (target == null) return;
            string[] arrFiles = CopyPasteController.I.AllowedFiles((string[])e.Data.GetData(DataFormats.FileDrop));
            // Nothing is copied when no dropped file passes AllowedFiles.
            if (arrFiles.Length == 0) return;
            DictCopyHelper.copyDictations(DirectoryHelper.resolvePath(target.FolderPath), arrFiles, e.Effect == DragDropEffects.Move, false);
            target.refreshInfo(true);
        }

        private static IEnumerable<TreeNode> allNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                // Walks the tree depth-first, listing each parent before its children, through all
                // levels.
                foreach (TreeNode child in allNodes(node.Nodes)) yield return child;
            }
        }
    }
}
