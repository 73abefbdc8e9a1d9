using System;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Copies and cuts dictation files to the clipboard (as a file list with the drop effect
    /// other programs read) and pastes them into the selected folder.
    /// </summary>
    internal class CopyPasteController
    {
        private const string PREFERRED_DROP_EFFECT = "Preferred DropEffect";

        private static readonly CopyPasteController s_instance = new CopyPasteController();

        private string[] m_allowedExtensions = new string[0];

        internal static CopyPasteController I
        {
            get { return s_instance; }
        }

        /// <summary>The extensions of files besides dictations that may be pasted.</summary>
        internal void Initialize(string[] allowedExtensions)
        {
            m_allowedExtensions = allowedExtensions;
        }

        internal static void setClipboardDataObject(DataObject data, bool keepAfterExit)
        {
            Clipboard.SetDataObject(data, keepAfterExit);
        }

        internal void CopyFilesToClipboard(string[] fileSpecs)
        {
            Trace.LogEnter("CopyPasteController", "CopyFilesToClipboard");
            putFilesToClipboard(fileSpecs, DragDropEffects.Copy);
        }

        internal void CutFilesToClipboard(string[] fileSpecs)
        {
            Trace.LogEnter("CopyPasteController", "CutFilesToClipboard");
            putFilesToClipboard(fileSpecs, DragDropEffects.Move);
        }

        /// <summary>
        /// Copies (or, after a cut, moves) the dictations of the clipboard into the selected
        /// physical folder; a cut is pasted only once.
        /// </summary>
        internal void PasteFilesFromClipboard()
        {
            Trace.LogEnter("CopyPasteController", "PasteFilesFromClipboard");
            PhysFolderNode target = FolderTreeController.SelectedFolderNode as PhysFolderNode;
            if (target == null || !Clipboard.ContainsFileDropList())
                return;

            IDataObject data = Clipboard.GetDataObject();
            MemoryStream effect = data.GetData(PREFERRED_DROP_EFFECT) as MemoryStream;
            bool move = effect != null && BitConverter.ToInt32(effect.ToArray(), 0) == (int)DragDropEffects.Move;

            foreach (string fileSpec in Clipboard.GetFileDropList())
            {
                if (Array.FindIndex(m_allowedExtensions, ext => ext.Equals(Path.GetExtension(fileSpec), StringComparison.OrdinalIgnoreCase)) < 0)
                    continue;
                if (move)
                    DictContWrapper.moveDictation(fileSpec, Path.Combine(target.FolderPath, Path.GetFileName(fileSpec)));
                else
                    DictContWrapper.copyDictation(fileSpec, target.FolderPath);
            }
            if (move)
                Clipboard.Clear();
            UpdateTreeRelatedOperations();
        }

        /// <summary>Paste is possible while the clipboard holds files and a physical folder is selected.</summary>
        internal void UpdateTreeRelatedOperations()
        {
            FunctionalityController.setFunctionalityEnabledState(FunctionalityID.MNU_EDIT_PASTE,
                Clipboard.ContainsFileDropList() && FolderTreeController.SelectedFolderNode is PhysFolderNode, true);
        }

        /// <summary>Recomputes where paste is possible after the client state changed.</summary>
        internal void AttachDisabledFolderTypes()
        {
            UpdateTreeRelatedOperations();
        }

        private void putFilesToClipboard(string[] fileSpecs, DragDropEffects effect)
        {
            StringCollection files = new StringCollection();
            files.AddRange(fileSpecs);
            DataObject data = new DataObject();
            data.SetFileDropList(files);
            data.SetData(PREFERRED_DROP_EFFECT, new MemoryStream(BitConverter.GetBytes((int)effect)));
            setClipboardDataObject(data, true);
            UpdateTreeRelatedOperations();
        }
    }
}
