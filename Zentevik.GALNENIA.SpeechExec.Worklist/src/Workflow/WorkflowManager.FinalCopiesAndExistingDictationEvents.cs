/*
 * Runs the steps around processing an existing dictation: web-drive operations, attaching a
 * template, copying a finished dictation to its final place, converting audio, starting an
 * external program and handling player buttons. Web-drive work goes through a thread-parameter
 * object that the worker callback fills with its results, and the caller reads the outcome back
 * from that same object. The final-copy methods return a rebuilt DictFiles whose Tmp* members
 * point at where the copy landed, and attached documents follow the copy with their encryption
 * adjusted. The player handlers share static flags such as m_bProcExistingCanceled and
 * m_bProcExistingSuspended, and they are attached and detached as one set.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.Recognition.WordProcessing;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;



namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        /// <summary>
        /// Wraps the file name and operation type in one thread-parameter object and hands it with
        /// UploadDictationToWebDrive to a WebDriveProcess. Success is judged only by the IsAborted
        /// flag that the worker writes back into that object.
        /// </summary>
        private static bool ProcessDictationOnWebDrive(string dictationFullFileName, SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType operationType)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(ProcessDictationOnWebDrive), "{0}", dictationFullFileName);

            var threadParam = new SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam(dictationFullFileName, operationType);

            var webDriveProcess = new WebDriveProcess();
            // The worker receives threadParam as a plain object, and that object is the only
            // channel between this method and the worker.
            webDriveProcess.Start(dictationFullFileName, UploadDictationToWebDrive, threadParam);

            // Returns true unless the worker marked the operation as not done, so the result is
            // only meaningful once the worker has written IsAborted.
            return !threadParam.IsAborted;
        }

        /// <summary>
        /// Worker body for web-drive operations on one dictation. It opens the progress form,
        /// builds a view and view model on it and stops background synchronization. It then runs
        /// the one operation selected by OperationType and writes the outcome, any flags and a
        /// possibly changed file spec back into the parameter object.
        /// </summary>
        internal static void UploadDictationToWebDrive(object threadParam)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(UploadDictationToWebDrive));

            var param = (SpExec.WebDrive.Client.ThreadParams.RecordOrTranscribeDictationThreadParam)threadParam;
            try
            {
                // Begin is paired with End in the finally, so the progress form is closed even
                // when a view-model call throws.
                param.ProgressForm.Begin();

                var view = new WebDrive.Views.RecordOrTranscribeDictationView(param.ProgressForm);
                var webDriveApplication = new SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationVM(view);

                // Called before the switch, so any running background synchronization has been
                // interrupted and waited for before the selected operation touches the dictation.
                view.InterruptBackgroundSynchronizationAndWaitForExitIfRunning();

                bool isDone;
                // Each operation type maps to one view-model call that reports whether it
                // completed. An unknown type counts as not done, which marks the operation aborted
                // below.
                switch (param.OperationType)
                {
                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.SimpleCheckOut:
                        isDone = webDriveApplication.SynchronizeSourceDictation(param.DictationFileSpec);
                        // A simple check-out also tells the caller whether the view asked for the
                        // simple player.
                        param.SimplePlayerRequested = view.SimplePlayerRequested;
                        break;

                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.CheckOut:
                        isDone = webDriveApplication.CheckOut(param.DictationFileSpec);
                        // For a full check-out the caller learns whether the view stopped the
                        // check-out.
                        param.IsCheckOutStopped = view.IsCheckOutStopped;
                        break;

                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.Finish:
                        isDone = webDriveApplication.FinishOrSuspend(param.DictationFileSpec);
                        break;

                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.FinishWithNewName:
                        // This case renames as well, so it is the only one that reads
                        // NewDictationFileSpec from the parameter object.
                        isDone = webDriveApplication.FinishOrSuspendWithNewName(param.DictationFileSpec, param.NewDictationFileSpec);
                        break;

                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.Delete:
                        isDone = webDriveApplication.Delete(param.DictationFileSpec);
                        break;

                    case SpExec.WebDrive.Client.ViewModels.SingleDictationOperations.RecordOrTranscribeDictationType.Cancel:
                        isDone = webDriveApplication.Cancel(param.DictationFileSpec);
                        break;

                    default:
                        isDone = false;
                        break;
                }

                // A spec reported by the view replaces the caller's spec; a null or empty one
                // leaves the original spec in place.
                if (!string.IsNullOrEmpty(view.DictationFileSpec))
                {
                    param.DictationFileSpec = view.DictationFileSpec;
                }

                // IsAborted is only ever set here and not cleared, so a parameter object that was
                // already aborted stays aborted after a successful run.
                if (!isDone)
                {
                    param.IsAborted = true;
                }
            }
            finally
            {
                param.ProgressForm.End();
            }
        }

        /// <summary>
        /// Attaches the author/worktype template to a digital dictation as its main document and
        /// returns a tri-state result. Null means no template path is configured or the file is
        /// missing, true means it was attached, and false means copying or saving the properties
        /// failed. The target is the dictation spec plus the template's extension, e.g.
        /// C:\Dict\ABC0001 with letter.rtf gives C:\Dict\ABC0001.rtf.
        /// </summary>
        private static bool? AddTemplateToDigitalDictation(string dictationFileSpec, IDictationProperty dictProp, bool handleError)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(AddTemplateToDigitalDictation), "{0}, {1}", dictationFileSpec, handleError);

            string sourceFilePath;
            string targetFilePath;
            string sourceFileExtension;

            sourceFilePath = TemplateManager.I.GetTemplatePath(dictProp.Author, dictProp.Worktype, false);

            // Both an empty path and a missing file fall through to the null result without
            // touching the dictation.
            if (!string.IsNullOrEmpty(sourceFilePath) && DirectoryHelper.CommonFastFileExists(sourceFilePath))
            {
                sourceFileExtension = Path.GetExtension(sourceFilePath);
                targetFilePath = dictationFileSpec + sourceFileExtension;

                try
                {
                    // An earlier file with the target name is deleted before the copy, so a
                    // previous attachment is replaced rather than kept.
                    DirectoryHelper.deleteFile(targetFilePath);
                    DirectoryHelper.copyFileWithReadOnlyClear(sourceFilePath, targetFilePath);

                    // if we replaced the information ok, if it fails, we just fall back on what we had
                    try
                    {
                        // Only RTF templates, compared case-insensitively, get placeholders
                        // filled. Formatted property values are mass-replaced, the recognition
                        // marker is removed, and the file is saved in place. A failure here is
                        // swallowed, so the plain copied template stays attached.
                        if (string.Compare(sourceFileExtension, ".rtf", true) == 0)
                        {
                            TernManager.I.LoadFile(targetFilePath);
                            TernManager.I.MassReplace(PropertyCollectionValueFormatter.I.GetFormattedPropertyValues(DictContWrapper.DictPropController, dictProp));
                            TernManager.I.Replace("[RECOGNITION_STARTS_HERE]", "");
                            TernManager.I.SaveFile(targetFilePath);
                        }
                    }
                    catch
                    {
                    }

                    // Only the file name is stored, so the document is linked by name next to the
                    // dictation. An exception from saving is caught below and yields false even
                    // though the file was already copied.
                    dictProp.MainDocumentFileName = Path.GetFileName(targetFilePath);
                    dictProp.SaveDictationProperties();

                    return true;
                }
                catch (Exception myExc)
                {
                    Trace.LogError(myExc);

                    // With handleError false the caller only gets false and the error goes to the
                    // trace. With true, the last-file recovery info is cleared and a message shows
                    // the localized text of a SpeechExecLocalizedException or a generic I/O error
                    // naming the target path.
                    if (handleError)
                    {
                        ErrorRecoveryHelper.clearLastFileInfo();
                        FormManager.I.ShowErrorMessage(WLStrings.ERROR_DURING_ATTACHING_TEMPLATE_TO_DIGITAL_DICTATION, myExc is SpeechExecLocalizedException ? ((SpeechExecLocalizedException)myExc).LocalizedMessage : CommonErrorStrings.SPX_E_IO + " (" + targetFilePath + ")");
                    }
                    return false;
                }
            }

            return null;
        }

        /// <summary>
        /// Copies the finished dictation to the transcriptionist's final place and returns
        /// DictFiles rebuilt around the copy. If the original was encrypted and the working copy
        /// converted, the final file is re-encrypted with the original password. If the working
        /// copy was not converted and the original still exists, the XML and attachments are first
        /// written to the original's location and the original becomes the copy source. Otherwise
        /// the final file itself is copied into the directory of its temporary spec.
        /// </summary>
        private static DictFiles copyToFinalForTrans(bool bOrigFileWasEncrypted, bool bWorkingCopyIsConverted, string sOrigFileSpec, DictFiles finalDictFiles, string sFinalDestPath, string sOrigEncryptionPassword, bool archiving)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(copyToFinalForTrans), "{0}, {1}, {2}, {3}, {4}", bOrigFileWasEncrypted, bWorkingCopyIsConverted, sOrigFileSpec, sFinalDestPath);

            // Defaults: the copy source is the final dictation's own spec, and the target
            // directory is taken from its temporary spec.
            string sFinalTmpFileSpec = finalDictFiles.OrigDictFileSpecCaseSensitive;
            string sFinalTmpFileFullPath = finalDictFiles.TmpDictFileSpecCaseSensitive;
            bool copyAttachedDocument = false;

            if (bOrigFileWasEncrypted & bWorkingCopyIsConverted)
            {
                // The spec returned by the encryption helper replaces OrigDictFileSpec, and the
                // password dialog cannot be cancelled at this point.
                finalDictFiles.OrigDictFileSpec = EncryptionHelper.encryptDictationByTranscriptionist(finalDictFiles.OrigDictFileSpec, EncryptionHelper.enUseTmpPassword.NO, EncryptionHelper.enCanCancelPwdDialog.NO, sOrigEncryptionPassword);
            }
            else if (!bWorkingCopyIsConverted && DirectoryHelper.CommonFastFileExists(sOrigFileSpec))
            {
                //we need to first copy the xml file, including all digital marks
                // do NOT register the file system watcher in this very time window -> would otherwise destroy the complete function and the main document!
                try
                {
                    // The XML is copied before the attachments and before the main copy. A failure
                    // is only logged, so the copy goes on with whatever XML already sits at the
                    // original location.
                    DirectoryHelper.copyFileWithReadOnlyClear(finalDictFiles.OrigDictFileSpec + ".xml", sOrigFileSpec + ".xml");
                }
                catch (Exception myExc)
                {
                    Trace.LogError(string.Format("copyToFinalForTrans: copy updated xml failed from {0} to {1}. ", finalDictFiles.OrigDictFileSpec + ".xml", sOrigFileSpec + ".xml"), myExc);
                }

                CopyAttachedDocumentIfNeeded(finalDictFiles, Path.GetDirectoryName(sOrigFileSpec), bOrigFileWasEncrypted, sOrigEncryptionPassword, archiving);

                // Marks the attachments as handled, so the check after the copy does not copy them
                // a second time.
                copyAttachedDocument = true;

                sFinalTmpFileSpec = sOrigFileSpec;
            }

            string sTempPath = DirectoryHelper.getDirectory(sFinalTmpFileFullPath, true);

            FileOperationResult foRes = new FileOperationResult(true);
            foRes.DestinationFileInfo = new FileInfo(sOrigFileSpec);
            // If the source was redirected to a file other than the temporary spec (compared
            // case-insensitively), conflicts are pre-answered YES_TO_ALL so copyFile overwrites
            // without asking. Otherwise NONE is passed. The result built just above is replaced by
            // copyFile's return value.
            enFileOpDialogResult conflictDialogResponse = sFinalTmpFileSpec.ToLower() != finalDictFiles.TmpDictFileSpec.ToLower() ? enFileOpDialogResult.YES_TO_ALL : enFileOpDialogResult.NONE;
            foRes = copyFile(sFinalTmpFileSpec, sTempPath, false, false, conflictDialogResponse, false, enDictationState.Undefined);

            //if it already exists at the right place (with the same name e.g from the A->S copy, or the L->A copy) the response is NOP
            //this check should never be neccessary, but to be absolutely fit for all cases, check it once more
            if (!foRes.OperationHappened)
            {
                // If the source differs from the original spec, the original dictation is deleted
                // and the copy is retried into the original's directory with conflicts answered
                // NO. If they are the same file, a successful result pointing at the original is
                // built, so the Tmp members below are still set.
                if (sOrigFileSpec.ToLower() != sFinalTmpFileSpec.ToLower())
                {
                    sTempPath = DirectoryHelper.getDirectory(sOrigFileSpec, true);

                    //we need to remove the destination to replace ALL files
                    DictContWrapper.deleteDictation(sOrigFileSpec);
                    foRes = copyFile(sFinalTmpFileSpec, sTempPath, false, false, enFileOpDialogResult.NO, false, enDictationState.Undefined);
                }
                else
                {
                    foRes = new FileOperationResult(true);
                    foRes.DestinationFileInfo = new FileInfo(sOrigFileSpec);
                }
            }

            // Only a copy that happened and reports its destination rebuilds finalDictFiles.
            // Otherwise the object is returned with the values it already had.
            if (foRes.OperationHappened && foRes.DestinationFileInfo != null)
            {
                string sTempDictFileSpec = foRes.DestinationFileInfo.FullName;

                // If copyFile reports the .xml file but the source was not an XML, the extension
                // is cut off so the spec names the dictation itself.
                if ((!sFinalTmpFileSpec.EndsWith(".xml")) && foRes.DestinationFileInfo.FullName.EndsWith(".xml"))
                    sTempDictFileSpec = DirectoryHelper.getFullFileNameWithoutExtension(sTempDictFileSpec);

                // finalDictFiles is rebuilt from its own original spec, and only the temporary
                // members are pointed at the copy. For a copy at C:\Final\ABC0001, TmpXmlFileSpec
                // becomes C:\Final\ABC0001.xml.
                DictFiles sourceDictFiles = new DictFiles(sTempDictFileSpec);
                finalDictFiles = new DictFiles(finalDictFiles.OrigDictFileSpecCaseSensitive);
                finalDictFiles.TmpDictFileSpec = sourceDictFiles.OrigDictFileSpecCaseSensitive;
                finalDictFiles.TmpDictFileFullPath = DirectoryHelper.addMissingBackslash(foRes.DestinationFileInfo.DirectoryName);
                finalDictFiles.TmpXmlFileSpec = finalDictFiles.TmpDictFileSpec + ".xml";
            }

            // Reached in the converted case and the plain-copy case. Attachments go to sTempPath,
            // which the retry above may have switched to the original's directory.
            if (!bWorkingCopyIsConverted && !copyAttachedDocument)
            {
                CopyAttachedDocumentIfNeeded(finalDictFiles, sTempPath, bOrigFileWasEncrypted, sOrigEncryptionPassword, archiving);
            }

            if (bOrigFileWasEncrypted)
            {
                bool bIsEncrypted = true;
                // If the encryption check throws, bIsEncrypted stays true, so the Encrypted flag
                // is still written in that case.
                try
                {
                    bIsEncrypted = DictContWrapper.DictFileMan.IsFileEncrypted(finalDictFiles.TmpDictFileSpec);

                }
                catch
                {
                }
                if (bIsEncrypted)
                {
                    // The flag is set and saved on the temporary copy's properties, not on the
                    // original.
                    IDictationProperty oTmpProp = DictContWrapper.getDictationPropertyObject(finalDictFiles.TmpDictFileSpec);
                    if (oTmpProp != null)
                    {
                        //could be reset after loading the dictation
                        oTmpProp.SetCustomProperty("Encrypted", true);
                        oTmpProp.SaveDictationProperties();
                    }
                }
            }

            return finalDictFiles;
        }

        /// <summary>
        /// Copies every document listed in the dictation's AttachedDocuments from
        /// OrigDictFileFullPath into destDir under the same name. A null property object copies
        /// nothing. Each document has its own try, so one failure is logged and the rest still
        /// follow.
        /// </summary>
        private static void CopyAttachedDocumentIfNeeded(DictFiles finalDictFiles, string destDir, bool bOrigFileWasEncrypted, string sOrigEncryptionPassword, bool archiving)
        {
            IDictationProperty oDictProp = DictContWrapper.getDictationPropertyObject(finalDictFiles.OrigDictFileSpec);
            if (oDictProp != null)
            {
                foreach (string s in oDictProp.AttachedDocuments)
                {
                    try
                    {
                        string file = Path.Combine(destDir, s);
                        DirectoryHelper.copyFileWithReadOnlyClear(Path.Combine(finalDictFiles.OrigDictFileFullPath, s), file);

                        // A null or empty password skips both encryption steps and leaves the copy
                        // as the source was. Otherwise the stored password is decrypted by
                        // FrmPwdDlg.EncryptionObject before use.
                        if (!string.IsNullOrEmpty(sOrigEncryptionPassword))
                        {
                            // If archiving and is set to decrypt then decrypt the attached doc
                            if (archiving && UserSettController.QuickAccess.WL_Archive_DecryptEncryptedDocument)
                            {
                                if (DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(file))
                                {
                                    DictContWrapper.DictFileMan.DecryptFileWithSpeechExecEncryption(file, FrmPwdDlg.EncryptionObject.DecryptString(sOrigEncryptionPassword));
                                }
                            }
                            else if (bOrigFileWasEncrypted && !DictContWrapper.DictFileMan.IsFileSpeechExecEncrypted(file)) //if the main doc has been encrypted -> encrypt this doc too (if it is not yet encrypted)
                            {
                                // The document is encrypted only if the main dictation was
                                // encrypted and this copy is not yet, so an already encrypted file
                                // is never encrypted twice.
                                DictContWrapper.DictFileMan.EncryptFileWithSpeechExecEncryption(file, FrmPwdDlg.EncryptionObject.DecryptString(sOrigEncryptionPassword));
                            }
                        }
                    }
                    catch (Exception myExc)
                    {
                        Trace.LogError("copyToFinalForTrans: copy document failed: " + s);
                        Trace.LogError(myExc);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the whole dictation to sFinalDestPath for the author and returns DictFiles whose
        /// temporary members point at the copy. If the original spec equals the temporary spec
        /// (compared case-insensitively), the original is deleted first. The delete runs with
        /// file-system events switched off, and the finally switches them back on even if it
        /// throws.
        /// </summary>
        private static DictFiles copyToFinalForAuthor(string sOrigFileSpec, DictFiles finalDictFiles, string sFinalDestPath)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(copyToFinalForAuthor), "{0}, {1}", sOrigFileSpec, sFinalDestPath);

            Trace.Log("copyToFinalForAuthor: Copy whole dictation to final destination AUTHOR");

            if (sOrigFileSpec.ToLower() == finalDictFiles.TmpDictFileSpec.ToLower())
            {
                try
                {
                    DictContWrapper.DictPropController.FileSystemEventsEnabled = false;
                    DictContWrapper.deleteDictation(sOrigFileSpec); // do NOT delete the file system watcher in this time window!!!
                }
                finally
                {
                    DictContWrapper.DictPropController.FileSystemEventsEnabled = true;
                }
            }

            // Only the first entry of FilesInOperation is used as the copied dictation.
            FileOpThreadParam param = DictCopyHelper.copyDictations(sFinalDestPath, new string[] { finalDictFiles.OrigDictFileSpecCaseSensitive }, false, true, enDictationState.Undefined);

            if (param.FilesInOperation != null && param.FilesInOperation.Count > 0)
            {
                //for STANDARD author these vars stay identical
                DictFiles sourceDictFiles = new DictFiles(param.FilesInOperation[0]);
                finalDictFiles = new DictFiles(finalDictFiles.OrigDictFileSpecCaseSensitive);
                finalDictFiles.TmpDictFileSpec = sourceDictFiles.OrigDictFileSpecCaseSensitive;
                finalDictFiles.TmpDictFileFullPath = DirectoryHelper.getDirectory(param.FilesInOperation[0], true);
            }
            else
            {
                //the operation (copy) didn't really happen, so the tmp file hasn't moved... we need to emulate this for the final app though
                finalDictFiles.TmpDictFileSpec = finalDictFiles.OrigDictFileSpecCaseSensitive;
                // With no copy, the temporary members fall back to the original spec and its
                // directory, so later steps still find a file.
                finalDictFiles.TmpDictFileFullPath = DirectoryHelper.getDirectory(finalDictFiles.OrigDictFileSpec, true);
            }

            return finalDictFiles;
        }

        /// <summary>
        /// Formats count as the same only when all seven fields match, including Size against
        /// extraInfoSize. A single difference, such as 22050 against 16000 samples per second,
        /// returns false. audioInfo must not be null, since its members are read directly.
        /// </summary>
        private static bool IsAudioFormatSame(WAVEFORMATEX wavFormatInfo, IDictationFileAudioInformation audioInfo)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(IsAudioFormatSame));

            if (audioInfo.FormatTag == wavFormatInfo.wFormatTag &&
                audioInfo.Channels == wavFormatInfo.nChannels &&
                audioInfo.SamplesPerSec == wavFormatInfo.nSamplesPerSec &&
                audioInfo.AvgBytesPerSec == wavFormatInfo.nAvgBytesPerSec &&
                audioInfo.BlockAlign == wavFormatInfo.nBlockAlign &&
                audioInfo.BitsPerSample == wavFormatInfo.wBitsPerSample &&
                audioInfo.Size == wavFormatInfo.extraInfoSize)
                return true;

            return false;
        }

        /// <summary>
        /// Converts the dictation to targetFormat only when its audio format differs. If
        /// ConvertHelper's first result names another file (compared case-insensitively), the ref
        /// argument is replaced with DictFiles for that file, so the caller continues with the
        /// converted dictation. Returns true when no conversion was needed, when the conversion
        /// ran, and when it returned nothing. Any exception is published, shown in a message box
        /// and gives false.
        /// </summary>
        internal static bool convertExistingDictation(WAVEFORMATEX targetFormat, ref DictFiles origWorkingFiles, bool ignoreDssProModeCheckForConversion, enWebDriveSynchronizationMode webDriveSyncMode = enWebDriveSynchronizationMode.Off)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(convertExistingDictation), "{0}", ignoreDssProModeCheckForConversion);

            try
            {
                // get audio information from input dictation
                IDictationFileAudioInformation audioInfo = DictContWrapper.getDictationAudioInfoObject(origWorkingFiles.OrigDictFileSpec);

                // is format different.
                bool formatChange = !IsAudioFormatSame(targetFormat, audioInfo);

                if (formatChange == false)
                {
                    // no need to convert format is same. return with no errors
                    return true;
                }
                else
                {
                    // conversion needed. convert the input dictation
                    NameValueCollection converted = ConvertHelper.convertDictations(new string[] { origWorkingFiles.OrigDictFileSpec }
                                                                                                    , true, true, targetFormat
                                                                                                    , ignoreDssProModeCheckForConversion
                                                                                                    , webDriveSyncMode);

                    if (converted != null && converted.Count > 0)
                    {
                        //convertDictations() can give us a new file to work with...
                        if (converted[0].ToLower() != origWorkingFiles.OrigDictFileSpec.ToLower())
                        {
                            origWorkingFiles = new DictFiles(converted[0]);
                        }
                    }
                }
            }
            catch (Exception myExc)
            {
                Trace.PublishException(myExc);
                FormManager.MsgBox(WLStrings.MESSAGE_ERROR_WHEN_CONVERTING_DICT, SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// If the setting for external application 1 is on, starts it with its command line after
        /// replacing %Identifier% placeholders with this dictation's property values.
        /// </summary>
        private static void startExternalTranscriptionApplication(IDictationProperty dictProp)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(startExternalTranscriptionApplication));

            if (UserSettController.I.getBoolItem(SettingIDs.Dict_ExternalApp1StartWhenTranscriptionStarts).BoolValue)
            {
                // The program path is trimmed but the parameters are not, so leading or trailing
                // spaces in the command line are kept as configured.
                string _sFile = ((SettingItemBase)UserSettController.I.getStringItem(SettingIDs.Dict_ExternalApp1FileSpec)).Value.Trim();

                string _sParams = ((SettingItemBase)UserSettController.I.getStringItem(SettingIDs.Dict_ExternalApp1CommandLine)).Value; //dont trim!

                // Matches letters, digits and angle brackets between percent signs. In "-d %Foo%
                // %Foo%" the key is "%Foo%" with its percent signs, and the identifier looked up
                // is "Foo".
                Match m = Regex.Match(_sParams, @"%([A-Za-z0-9\<\>]+)%", RegexOptions.IgnoreCase); //dont search for identifiers with fs (^, $, |) -> could be contained in a filespec/path

                Dictionary<string, string> replaceValues = new Dictionary<string, string>();

                object oVal = null;

                while (m.Success)
                {
                    // Each distinct placeholder is looked up once. Only string and bool properties
                    // not listed in NotSupportedDictPropsForCommandLine get a value. Unknown
                    // identifiers and other types stay in the command line unchanged.
                    if (!replaceValues.ContainsKey(m.Groups[0].Value))
                    {
                        IDictationPropertyInformation dictPropInfo = DictContWrapper.getDictationPropertyInfoObject(m.Groups[0].Value.Trim(new char[] { '%' }));
                        if (dictPropInfo != null && !NotSupportedDictPropsForCommandLine.Contains(dictPropInfo.PropertyIdentifier))
                        {
                            if (dictPropInfo.Type == enBasicTypes.sze_typ_string || dictPropInfo.Type == enBasicTypes.sze_typ_bool)
                            {
                                try
                                {
                                    dictProp.GetCustomProperty(dictPropInfo.PropertyIdentifier, ref oVal);
                                    // A null value becomes empty, and double quotes are doubled,
                                    // e.g. 12"x becomes 12""x. If reading the property throws,
                                    // that placeholder is left as it is.
                                    replaceValues[m.Groups[0].Value] = oVal == null ? string.Empty : oVal.ToString().Replace("\"", "\"\""); //" -> -> external start would fail!
                                }
                                catch
                                {
                                }
                            }
                        }
                    }

                    m = m.NextMatch();
                }

                // String.Replace swaps every occurrence of each key, so a placeholder used twice
                // is filled in both places.
                replaceValues.Keys.ForEach(id => _sParams = _sParams.Replace(id, replaceValues[id]));

                FunctionalityHandlers.startExternalApplication(_sFile, _sParams);
            }
        }

        /// <summary>
        /// Unregisters first, so calling this again does not attach each handler twice. Nothing is
        /// attached when PlayRecController.I is null. PriorityClicked is wired only when requested,
        /// while unregistering always tries to remove it.
        /// </summary>
        private static void registerProcExistingPlayerEventHandlers(bool bRegisterPriority)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(registerProcExistingPlayerEventHandlers), "{0}", bRegisterPriority);

            if (PlayRecController.I != null)
            {
                unregisterProcExistingPlayerEventHandlers();

                PlayRecController.I.CloseClicked += onProcExistingCloseClicked;
                PlayRecController.I.FinishClicked += onProcExistingFinishClicked;
                PlayRecController.I.SuspendClicked += onProcExistingSuspendClicked;
                PlayRecController.I.BarcodeScanned += onNewBarcodeScanned;
                PlayRecController.I.DictPropertyClicked += onProcExistingDictPropertyClicked;

                if (bRegisterPriority)
                {
                    PlayRecController.I.PriorityClicked += onProcExistingDictPriorityClicked;
                }
            }
        }

        /// <summary>
        /// Each removal has its own try, so a failure on one event, including a null
        /// PlayRecController.I, does not stop the others. Removing a handler that was never added
        /// leaves a field-like event unchanged.
        /// </summary>
        private static void unregisterProcExistingPlayerEventHandlers()
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(unregisterProcExistingPlayerEventHandlers));

            try
            {
                PlayRecController.I.CloseClicked -= onProcExistingCloseClicked;
            }
            catch
            {
            }
            try
            {
                PlayRecController.I.FinishClicked -= onProcExistingFinishClicked;
            }
            catch
            {
            }
            try
            {
                PlayRecController.I.SuspendClicked -= onProcExistingSuspendClicked;
            }
            catch
            {
            }
            try
            {
                PlayRecController.I.BarcodeScanned -= onNewBarcodeScanned;
            }
            catch
            {
            }
            try
            {
                PlayRecController.I.DictPropertyClicked -= onProcExistingDictPropertyClicked;
            }
            catch
            {
            }
            try
            {
                PlayRecController.I.PriorityClicked -= onProcExistingDictPriorityClicked;
            }
            catch
            {
            }
        }

        /// <summary>
        /// OK runs the required-property check on the dialog arguments; any other button sets
        /// m_bPreProcExistingDialogCanceled.
        /// </summary>
        private static void onProcExistingBeginPropDlgButtonClick(DictPropDialogButtonPressedEventArgs e)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(onProcExistingBeginPropDlgButtonClick));

            if (e.PressedButton == enDictPropDialogPressedButtonEnum.OK)
                FunctionalityHandlers.validateRequiredDictPropsInDialog(e);
            else
                m_bPreProcExistingDialogCanceled = true;
        }

        /// <summary>
        /// Same as the begin dialog, but a non-OK button sets m_bPostProcExistingDialogCanceled
        /// instead.
        /// </summary>
        private static void onProcExistingEndPropDlgButtonClick(DictPropDialogButtonPressedEventArgs e)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(onProcExistingEndPropDlgButtonClick));

            if (e.PressedButton == enDictPropDialogPressedButtonEnum.OK)
                FunctionalityHandlers.validateRequiredDictPropsInDialog(e);
            else
                m_bPostProcExistingDialogCanceled = true;
        }

        /// <summary>
        /// Setting e.Cancel to true keeps the player open. The close goes ahead only after Yes on
        /// the cancel confirmation and, when a main document name is set, OK on the
        /// attached-document notice. It then marks processing as canceled and not suspended.
        /// </summary>
        private static void onProcExistingCloseClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(onProcExistingCloseClicked));

            bool bIsPlayerWorking = true;
            // With no PlayerRecorder the player is treated as working; otherwise its SimplePlayer
            // flag is passed to the confirmation dialog.
            if (e.PlayerRecorder != null)
            {
                bIsPlayerWorking = e.PlayerRecorder.SimplePlayer;
            }
            e.Cancel = ((int)DialogResult.Yes != DisplayCancelConfirmationDialog(bIsPlayerWorking));
            if (e.Cancel)
            {
                return;
            }

            if (m_sMainDocumentFileName != "")
            {
                e.Cancel = (DialogResult.OK != displayAccessToAttachedDocumentIsDenied());
                if (e.Cancel)
                {
                    return;
                }
            }
            m_bProcExistingCanceled = true;
            m_bProcExistingSuspended = false;
        }

        /// <summary>
        /// Finishing is blocked when ValidateDictationPropertyChanges returns true, and then by the
        /// attached-document notice as for closing. If DisplayFinishConfirmationDialog returns
        /// true, the handler returns without touching the flags.
        /// </summary>
        private static void onProcExistingFinishClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(onProcExistingFinishClicked));

            if (PlayRecController.I.ValidateDictationPropertyChanges())
            {
                e.Cancel = true;
                return;
            }

            if (m_sMainDocumentFileName != "")
            {
                e.Cancel = (DialogResult.OK != displayAccessToAttachedDocumentIsDenied());
                if (e.Cancel)
                {
                    return;
                }
            }
            if (DisplayFinishConfirmationDialog(e, true, true, true))
                return;
            // Detaching the close handler keeps the player closing after the finish from running
            // the cancel path and setting m_bProcExistingCanceled.
            if (!e.Cancel)
            {
                try
                {
                    PlayRecController.I.CloseClicked -= onProcExistingCloseClicked; //do not close unwanted
                }
                catch
                {
                }
            }
            // The flags and the audio-related properties are written once the finish is confirmed.
            m_bProcExistingCanceled = false;
            m_bProcExistingSuspended = false;

            // Audio-related properties are written to the temporary XML spec held in
            // m_sTmpDictXMLFullFileSpec.
            saveAudioRelatedDictationProperties(m_sTmpDictXMLFullFileSpec, e.PlayerRecorder);
        }

        /// <summary>
        /// Same checks as finishing but without a confirmation dialog. It detaches the close
        /// handler, sets the flags to suspended and not canceled, and saves the audio-related
        /// properties to the temporary XML.
        /// </summary>
        private static void onProcExistingSuspendClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter(nameof(WorkflowManager), nameof(onProcExistingSuspendClicked));

            if (PlayRecController.I.ValidateDictationPropertyChanges())
            {
                e.Cancel = true;
                return;
            }

            if (m_sMainDocumentFileName != "")
            {
                e.Cancel = (DialogResult.OK != displayAccessToAttachedDocumentIsDenied());
                if (e.Cancel)
                {
                    return;
                }
            }
            try
            {
                PlayRecController.I.CloseClicked -= onProcExistingCloseClicked; //do not close unwanted
            }
            catch
            {
            }
            m_bProcExistingCanceled = false;
            m_bProcExistingSuspended = true;

            saveAudioRelatedDictationProperties(m_sTmpDictXMLFullFileSpec, e.PlayerRecorder);
        }
    }
}
