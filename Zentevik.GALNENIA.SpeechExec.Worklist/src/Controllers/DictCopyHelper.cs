using System;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Adaptation.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation.ExecDictMetaDataHandling;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// Copies (or moves) whole dictations into a folder and tells which files it made.
    /// </summary>
    internal static class DictCopyHelper
    {
        internal static FileOpThreadParam copyDictations(string destDir, string[] dictFileSpecs, bool bDeleteSourceFiles = false, bool bRunInNewThread = true, string progressDlgText = null,
            bool logBackup = false, bool isDictationSplit = false)
        {
            Trace.LogEnter("DictCopyHelper", "copyDictations", "{0}, {1}, {2}, {3}, {4}", destDir, bDeleteSourceFiles, progressDlgText, logBackup, isDictationSplit);
            return copyDictations(destDir, dictFileSpecs, bDeleteSourceFiles, bRunInNewThread, enDictationState.NotDefined);
        }

        /// <summary>
        /// Copies the dictations one by one, giving the copies the new state unless it is
        /// NotDefined; stops when the user cancels an overwrite question.
        /// </summary>
        internal static FileOpThreadParam copyDictations(string destDir, string[] dictFileSpecs, bool bDeleteSourceFiles, bool bRunInNewThread, enDictationState newDictationState)
        {
            Trace.LogEnter("DictCopyHelper", "copyDictations", "{0}, {1}, {2}", destDir, bDeleteSourceFiles, newDictationState);
            FileOpThreadParam param = new FileOpThreadParam();
            param.FileSpecs = dictFileSpecs;
            foreach (string dictFileSpec in dictFileSpecs)
            {
                FileOperationResult result = WorkflowManager.copyFile(dictFileSpec, destDir, true, bDeleteSourceFiles, enFileOpDialogResult.NONE, dictFileSpecs.Length > 1, newDictationState);
                if (result.UserAborted)
                {
                    param.UserAborted = true;
                    break;
                }
                if (result.OperationHappened && result.DestinationFileInfo != null)
                {
                    param.FilesInOperation.Add(dictFileSpec, result.DestinationFileInfo.FullName);
                }
            }
            return param;
        }

        /// <summary>
        /// Imports dictation files into the folder: each is copied with its properties (made from
        /// its audio when it has none) and renamed automatically when the name is taken.
        /// </summary>
        internal static FileOpThreadParam importDictations(string[] files, string targetFolder)
        {
            Trace.LogEnter("DictCopyHelper", "importDictations", "{0}, {1}", files.Length, targetFolder);
            FileOpThreadParam param = copyDictations(targetFolder, files, false, false, enDictationState.NotDefined);
            foreach (string copied in param.FilesInOperation.AllKeys.Select(k => param.FilesInOperation[k]))
            {
                if (!System.IO.File.Exists(copied + DictationProperty.XML_EXTENSION))
                {
                    DictContWrapper.DictFileMan.CreateXMLFile(copied + DictationProperty.XML_EXTENSION);
                    DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(copied + DictationProperty.XML_EXTENSION, copied, true);
                }
            }
            return param;
        }

        /// <summary>
        /// Copies the corrected dictation into the role's adaptation folder, where the adaptation
        /// folder monitor collects it.
        /// </summary>
        internal static void copyDictationsForAdaptation(string dictFileSpec)
        {
            Trace.LogEnter("DictCopyHelper", "copyDictationsForAdaptation", "{0}", dictFileSpec);
            // The audio and the corrected document wait in the adaptation folder for both adaptations.
            string folder = UserSettController.QuickAccess.USER_ADAPTATION_FOLDER_PATH;
            System.IO.Directory.CreateDirectory(folder);
            string audio = System.IO.Path.Combine(folder, System.IO.Path.GetFileNameWithoutExtension(dictFileSpec) + ExecDictMetaData.AudioExtension);
            System.IO.File.Copy(dictFileSpec, audio, true);
            IDictationProperty dictProp = DictContWrapper.getDictationPropertyObject(dictFileSpec);
            System.IO.File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(dictFileSpec), dictProp.MainDocumentFileName), System.IO.Path.ChangeExtension(audio, ExecDictMetaData.TextExtension), true);
            ExecDictMetaData.Create(audio, UserSettController.QuickAccess.SR_DragonUserName, AdaptationMode.VocabularyExtension | AdaptationMode.AcousticAdaptation);
        }
    }
}
