using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The Worklist's clipboard: cut and copy put the files of dictations on it (with the drop
    /// effect, as the Windows shell does), paste brings them into the selected physical folder.
    /// Only files of the allowed extensions are taken; folders that are no physical folders take
    /// nothing.
    /// </summary>
    internal class CopyPasteController
    {
        private const string PREFERRED_DROP_EFFECT = "Preferred DropEffect";

        private static readonly CopyPasteController s_instance = new CopyPasteController();
        private string[] m_arrAllowedExtensions = new string[0];
        private readonly HashSet<FolderType> m_disabledFolderTypes = new HashSet<FolderType>();

        internal static CopyPasteController I => s_instance;

        /// <summary>Whether the selected folder can take the files on the clipboard.</summary>
        internal bool CanPaste { get; private set; }

        /// <summary>The file extensions (with dot) a paste takes besides the dictation formats.</summary>
        internal void Initialize(string[] arrAllowedExtensions)
        {
            Trace.LogEnter("CopyPasteController", "Initialize");
            m_arrAllowedExtensions = new[] { ".dss", ".ds2", ".dra" }.Concat(arrAllowedExtensions ?? new string[0]).ToArray();
        }

        /// <summary>Notes the types of the folders shown in the trees that are no physical folders: they take no paste.</summary>
        internal void AttachDisabledFolderTypes()
        {
            Trace.LogEnter("CopyPasteController", "AttachDisabledFolderTypes");
            m_disabledFolderTypes.Clear();
            if (FolderTreeController.SelectedTree != null)
            {
                foreach (FolderNodeBase node in allNodes(FolderTreeController.SelectedTree.Nodes).OfType<FolderNodeBase>())
                {
                    if (!(node is PhysFolderNode)) m_disabledFolderTypes.Add(node.FolderType);
                }
            }
            UpdateTreeRelatedOperations();
        }

        /// <summary>Works out again whether the selected folder can take the clipboard's files.</summary>
        internal void UpdateTreeRelatedOperations()
        {
            FolderNodeBase node = FolderTreeController.SelectedFolderNode;
            CanPaste = node is PhysFolderNode && !m_disabledFolderTypes.Contains(node.FolderType) && AllowedFiles(clipboardFiles()).Length > 0;
        }

        internal void CutFilesToClipboard(string[] arrFiles)
        {
            setFilesToClipboard(arrFiles, DragDropEffects.Move);
        }

        internal void CopyFilesToClipboard(string[] arrFiles)
        {
            setFilesToClipboard(arrFiles, DragDropEffects.Copy);
        }

        /// <summary>Brings the clipboard's dictation files into the selected folder (moved when they were cut).</summary>
        internal void PasteFilesFromClipboard()
        {
            Trace.LogEnter("CopyPasteController", "PasteFilesFromClipboard");
            UpdateTreeRelatedOperations();
            if (!CanPaste) return;
            string sTargetFolder = DirectoryHelper.resolvePath(((PhysFolderNode)FolderTreeController.SelectedFolderNode).FolderPath);
            bool bMove = false;
            MemoryStream effect = Clipboard.GetData(PREFERRED_DROP_EFFECT) as MemoryStream;
            if (effect != null && effect.Length >= 4)
            {
                bMove = ((DragDropEffects)BitConverter.ToInt32(effect.ToArray(), 0) & DragDropEffects.Move) != 0;
            }
            string[] arrDictations = PastedDictations(AllowedFiles(clipboardFiles()));
            foreach (string sDictFileSpec in arrDictations)
            {
                if (WorkflowManager.copyFile(sDictFileSpec, sTargetFolder, true, bMove, enFileOpDialogResult.NONE, arrDictations.Length > 1).UserAborted)
                {
                    break;
                }
            }
            if (bMove)
            {
                Clipboard.Clear();
                UpdateTreeRelatedOperations();
            }
        }

        /// <summary>
        /// The dictations among the files: the audio files, without properties files and without
        /// the special instructions of dictations that are among them (they go with their dictation).
        /// </summary>
        internal static string[] PastedDictations(string[] files)
        {
            HashSet<string> specialInstructions = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            foreach (string f in files)
            {
                string specialInstruction = null;
                DictContWrapper.DictFileMan.GetSpecialInstructionFileName(ref specialInstruction, f);
                specialInstructions.Add(specialInstruction);
            }
            return files.Where(f => !string.Equals(Path.GetExtension(f), ExtensionConstants.XML_FILE_EXTENSION, StringComparison.OrdinalIgnoreCase)
                && !specialInstructions.Contains(f)).ToArray();
        }

        /// <summary>The files whose extension is allowed.</summary>
        internal string[] AllowedFiles(IEnumerable<string> files)
        {
            return files.Where(f => m_arrAllowedExtensions.Any(ext => string.Equals(Path.GetExtension(f), ext, StringComparison.OrdinalIgnoreCase))).ToArray();
        }

        /// <summary>Puts the data object on the clipboard (kept after the program ends when asked).</summary>
        internal static void setClipboardDataObject(DataObject dataObject, bool bCopy)
        {
            Clipboard.SetDataObject(dataObject, bCopy);
        }

        private void setFilesToClipboard(string[] arrFiles, DragDropEffects effect)
        {
            Trace.LogEnter("CopyPasteController", "setFilesToClipboard", "{0}", effect);
            StringCollection files = new StringCollection();
            files.AddRange(arrFiles);
            DataObject data = new DataObject();
            data.SetFileDropList(files);
            data.SetData(PREFERRED_DROP_EFFECT, new MemoryStream(BitConverter.GetBytes((int)effect)));
            setClipboardDataObject(data, true);
            UpdateTreeRelatedOperations();
        }

        private static IEnumerable<string> clipboardFiles()
        {
            return Clipboard.ContainsFileDropList() ? Clipboard.GetFileDropList().Cast<string>() : Enumerable.Empty<string>();
        }

        private static IEnumerable<TreeNode> allNodes(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in allNodes(node.Nodes)) yield return child;
            }
        }
    }
}
