/// <summary>SpeechExec Pro Worklist Helper Module</summary>
using System;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using Zentevik.GALNENIA.SpeechExec.Common.Audio.SupportedFormats;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictController.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.FileOpDialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Workflow;
using Zentevik.GALNENIA.SpeechExec.Core;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views;
using System.Threading;
using System.Runtime.InteropServices;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    internal sealed class EncryptionHelper
    {
        private EncryptionHelper() { }

        /// <summary>
        /// Resets the session password to empty, so any later lookup that allows the session
        /// password falls back to the settings password or the dialog. The single-argument
        /// encryptDictationByAuthor and encryptDictationByTranscriptionist overloads call this
        /// before encrypting.
        /// </summary>
        internal static void clearTempPassword()
        {
            m_sTmpPwd = "";
        }

        /// <summary>
        /// Read-only view of the session password. Only this class changes it, in
        /// GetPasswordForFile and preEncryptDictation. It holds the same encoded form that checkPwd
        /// and EncryptionPerformer pass through FrmPwdDlg.EncryptionObject.DecryptString before
        /// use.
        /// </summary>
        internal static string TempPassword
        {
            get { return m_sTmpPwd; }
        }

        /// <summary>
        /// Candidate passwords, in encoded form, that preDecryptDictation tries before any
        /// settings, session or dialog lookup. It is set from outside and only read here. A null
        /// list counts as no candidates.
        /// </summary>
        public static List<string> PossiblePasswords { get; set; }
            
        /// <summary>
        /// Decrypts with the defaults: not a DPM download, the copy may run on a new thread, and no
        /// password is given, so the session password may be used.
        /// </summary>
        internal static EncryptionOperationResultBase decryptToTemp(string sDictationFile)
        {
            return decryptToTemp(sDictationFile, false, true, null);
        }

        /// <summary>
        /// Decrypts a dictation into the user temp folder and leaves the original untouched. A
        /// given (encoded) password is tried first and switches the session password off; an
        /// empty or null value allows the session password.
        /// </summary>
        internal static EncryptionOperationResultBase decryptToTemp(string sDictationFile, bool isDPMDownload, bool bRunInNewThread, string password)
        {

            // All decryption for playback happens on a file inside the user temp folder, so the
            // original dictation is never decrypted in place.
            string sTempDir = UserSettController.QuickAccess.USER_TEMP_PATH;

            //check if the dir is writable
            if (!DirectoryHelper.directoryWritable(sTempDir))
            {
                // If the temp folder cannot be written, the user is warned and an empty result
                // comes back. Its FileName is "", which callers treat as nothing decrypted.
                MessageBox.Show(FormManager.I.TopMostForm, string.Format(WLStrings.MESSAGE_ERROR_TEMP_FOLDER_X_UNAVAILABLE_FOR_DECRYPTION, sTempDir),
                              global::SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE,
                              MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new EncryptionOperationResultBase();
            }

            // Possible cases
            // a) new encrypted dictation is downloaded from DOM - it resides directly in Temp\ggg.dss and it should be decrypted directly
            // b) dictation was recovered and it resides in Temp\aaa\ggg.dss and it should be decrypted directly
            // c) when dictation is double clicked or played after download from DOM, dictation is copied to Temp and decrypted
            // d) dictation playback is directly started from transcription - it is copied and decrypted

            // In former cases (resides in Temp), there is no need for copying

            WorkflowManager.DictFiles dictFiles = new WorkflowManager.DictFiles(sDictationFile, sTempDir);
            // The two specs are equal when the dictation already lives in temp (cases a and b
            // above). That file is then decrypted where it is, and it is never deleted on failure
            // further down.
            bool bCopyDictation = dictFiles.TmpDictFileSpec != dictFiles.OrigDictFileSpec;

            // Every path below that reaches the end assigns this result, either from the direct
            // decryption or from the full password lookup.
            EncryptionOperationResultBase opResult;

            try
            {

                // Any leftover temp copy is deleted first, so the fresh copy is not renamed or
                // blocked by a stale file with the same name.
                if (bCopyDictation)
                {
                    //delete dictfile file from temp - may be there from previous run
                    DictContWrapper.deleteDictation(dictFiles.TmpDictFileSpec);

                    //copy the original file into temp
                    FileOpThreadParam opThreadParam = DictCopyHelper.copyDictations(dictFiles.TmpDictFileFullPath, new string[] { dictFiles.OrigDictFileSpec }, false, bRunInNewThread);

                    // The copy may report a different name than the one DictFiles computed. The
                    // first reported file then becomes the temp spec, so every later step works on
                    // the file that really exists. If nothing is reported, the computed name
                    // stays.
                    if (opThreadParam.FilesInOperation != null && opThreadParam.FilesInOperation.Count > 0)
                    {
                        dictFiles.TmpDictFileSpec = opThreadParam.FilesInOperation[0];
                    }
                }

                //make temporary file writeable if it was readonly (now copy it cannot be any readonly from server)
                DictContWrapper.DictFileMan.HandleReadOnlyFlag(dictFiles.TmpDictFileSpec, false);

            }
            catch (Exception ex)
            {
                // A failed copy or read-only change is logged with the original spec and shown to
                // the user. The empty result tells the caller that nothing was decrypted.
                Trace.LogError("playSelectedDictation: unable to copy file to temp:" + dictFiles.OrigDictFileSpec);
                Trace.LogError(ex);

                MessageBox.Show(FormManager.I.TopMostForm, WLStrings.MESSAGE_ERROR_CANT_COPY_TO_TEMP_FOR_DECRYPTION,
                    global::SpExec.Core.UI.Resources.Strings.ERROR_GENERIC_TITLE,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return new EncryptionOperationResultBase();
            }

            // A given password (encoded) that opens the file decrypts it at once; else the
            // passwords are looked for as usual.
            if (!string.IsNullOrEmpty(password) && checkPwd(dictFiles.TmpDictFileSpec, password))
            {
                // The given password already opened the file, so decryption starts without any
                // dialog. WebDrive synchronization is off, there is no DS2 conversion, and the
                // session password is neither read nor changed.
                opResult = startEncryptDictation(enEncryptionOp.DECR, new string[] { dictFiles.TmpDictFileSpec }, password, 0, enWebDriveSynchronizationMode.Off, false);
                // Decryption keeps the file name, so FileName is normally the temp spec. It is ""
                // when the operation reported no files.
                opResult.FileName = getResultFileName(opResult.FilesInOperation);
            }
            else
            {
                // A password that was given but failed switches the session password off (NO); a
                // null or empty one allows it (YES). For example, a wrong password "x" still leads
                // to the candidate list, the settings password and the dialog, but the session
                // password is neither tried nor overwritten.
                opResult = decryptDictation(dictFiles.TmpDictFileSpec, string.IsNullOrEmpty(password) ? enUseTmpPassword.YES : enUseTmpPassword.NO, isDPMDownload);
            }

            // An empty FileName means the user cancelled or no password was found. Only the copy
            // made by this method is removed. A deletion error is swallowed so that the result
            // still returns.
            if (opResult.FileName == "" && bCopyDictation)
            {
                // remove temp copy if dictation was copied to Temp
                try { DictContWrapper.deleteDictation(dictFiles.TmpDictFileSpec); }
                catch { }
            }

            return opResult;
        }

        /// <summary>
        /// Shows the password dialog modally on the worklist thread. It returns null only when the
        /// dialog ends with Cancel. Any other result returns NewPassword1, which can be an empty
        /// string. Encryption passes true for the editable confirmation field and decryption passes
        /// false.
        /// </summary>
        internal static string askForPassword(string sDialogTitle, string descriptionText, bool bConfirmPasswordEditable, bool bCanCancelPwdDialog)
        {
            string sPwd = "";

            // The form is disposed once the password has been read from it.
            using (var form = FormManager.I.WLMain.createFrmPwdDlgFormInWLThread(sDialogTitle, descriptionText, bConfirmPasswordEditable, bCanCancelPwdDialog))
            {
                // Every dialog result except Cancel is taken as acceptance, including results
                // other than OK.
                if (DialogResult.Cancel != FormManager.I.WLMain.showModalFormInWLThread(form))
                {
                    sPwd = form.NewPassword1;
                }
                else
                    return null;
            }

            return sPwd;
        }

        /// <summary>
        /// Picks the path by role. Both paths read the author-profile flag from settings and call
        /// preDecryptDictation. Only the author path forwards isDPMDownload; the transcriptionist
        /// path always passes false for it.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictation(string sDictationFile, enUseTmpPassword useTmpPassword, bool isDPMDownload, 
                                                                       enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSAfterDecrypt)
        {
            if (!RoleInfo.IsAuthor)
                return decryptDictationByTranscriptionist(sDictationFile, useTmpPassword, webDriveSyncMode, convertDS2ToDSSAfterDecrypt);
            else
                return decryptDictationByAuthor(sDictationFile, useTmpPassword, isDPMDownload, webDriveSyncMode, convertDS2ToDSSAfterDecrypt);
        }

        /// <summary>
        /// Same as the full overload, with WebDrive synchronization off and no DS2-to-DSS
        /// conversion after decryption.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictation(string sDictationFile, enUseTmpPassword useTmpPassword, bool isDPMDownload)
        {
            return decryptDictation(sDictationFile, useTmpPassword, isDPMDownload, enWebDriveSynchronizationMode.Off, false);
        }

        /// <summary>
        /// Author decryption. Author profile passwords are checked only when
        /// Encr_UseAuthorProfilePwd is on. FileName is set to the first output file, or "" when
        /// preDecryptDictation returned an empty result.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword, bool isDPMDownload, 
                                                                               enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSAfterDecrypt)
        {
            EncryptionOperationResultBase op = preDecryptDictation(sDictationFile,
                (UserSettController.QuickAccess.Encr_UseAuthorProfilePwd) ? enCheckAuthorProfiles.YES : enCheckAuthorProfiles.NO,
                useTmpPassword, isDPMDownload, webDriveSyncMode, convertDS2ToDSSAfterDecrypt);

            op.FileName = getResultFileName(op.FilesInOperation);
            return op;
        }

        /// <summary>
        /// Author decryption without the session password, not as a DPM download, with
        /// synchronization and conversion off.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictationByAuthor(string sDictationFile)
        {
            return decryptDictationByAuthor(sDictationFile, enUseTmpPassword.NO, false, enWebDriveSynchronizationMode.Off, false);
        }

        /// <summary>
        /// Transcriptionist decryption without the session password and with synchronization off.
        /// The conversion parameter takes its default of false.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictationByTranscriptionist(string sDictationFile)
        {
            return decryptDictationByTranscriptionist(sDictationFile, enUseTmpPassword.NO, enWebDriveSynchronizationMode.Off);
        }

        /// <summary>
        /// Transcriptionist decryption. The settings password is always looked up as if this were
        /// not a DPM download.
        /// </summary>
        internal static EncryptionOperationResultBase decryptDictationByTranscriptionist(string sDictationFile, enUseTmpPassword useTmpPassword, 
                                                                                         enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSAfterDecrypt = false)
        {
            EncryptionOperationResultBase op = preDecryptDictation(sDictationFile,
                (UserSettController.QuickAccess.Encr_UseAuthorProfilePwd) ? enCheckAuthorProfiles.YES : enCheckAuthorProfiles.NO,
                useTmpPassword, false, webDriveSyncMode, convertDS2ToDSSAfterDecrypt);

            op.FileName = getResultFileName(op.FilesInOperation);
            return op;
        }

        /// <summary>
        /// Decodes the encoded password and checks it with the test that fits the file: the DSS
        /// check for DSS-encrypted files, otherwise the SpeechExec check. Callers use it in loops
        /// over candidates, so every failure, wrong password or otherwise, comes back as false and
        /// the loop moves on.
        /// </summary>
        internal static bool checkPwd(string sDictationFile, string sEncodedPwd)
        {
            try
            {
                if (DictContWrapper.DictFileMan.IsFileDSSEncrypted(sDictationFile))
                {
                    return DictContWrapper.DictFileMan.IsPasswordValidForFileWithDSSEncryption(sDictationFile, FrmPwdDlg.EncryptionObject.DecryptString(sEncodedPwd));
                }
                else
                {
                    return DictContWrapper.DictFileMan.IsPasswordValidForFileWithSpeechExecEncryption(sDictationFile, FrmPwdDlg.EncryptionObject.DecryptString(sEncodedPwd));
                }
            }
            catch (ExArgument)
            {
                // The dictation controller signals a wrong password with ExArgument, so this case
                // is not logged.
                return false; //password was not correct
            }
            catch(Exception ex)
            {
                Trace.LogError("checkPwd");
                Trace.LogError(ex);
                // Any other error, such as a file that cannot be read, is logged and also reported
                // as a wrong password.
                return false;
            }
        }

        /// <summary>
        /// Returns the first candidate in list order that opens the file. It returns null when the
        /// list is null or empty or when no candidate matches. Duplicate entries are simply checked
        /// again.
        /// </summary>
        private static string GetValidPasswordFromPossiblePasswords(string dictationFilePath)
        {
            if (PossiblePasswords != null)
            {
                foreach (var possiblePassword in PossiblePasswords)
                {
                   if (checkPwd(dictationFilePath, possiblePassword))
                   {
                       return possiblePassword;
                   }
                }            
            }

            return null;
        }

        /// <summary>
        /// Resolves the file to decrypt (a WebDrive XML entry becomes its dictation), then finds a
        /// password: first the known candidates, then settings, session and dialog. It then
        /// decrypts through startEncryptDictation. A missing file, a cancelled dialog or an empty
        /// password all give an empty result.
        /// </summary>
        private static EncryptionOperationResultBase preDecryptDictation(string sDictationFile, enCheckAuthorProfiles checkAuthorProfiles,
            enUseTmpPassword useTmpPassword, bool isDPMDownload, enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSAfterDecrypt)
        {

            string dictationFilePath = sDictationFile;

            //if it is XML file then it comes from DPM, it was downloaded with a plugin and we need to find real file
            if (String.Compare(".xml", Path.GetExtension(sDictationFile), true) == 0)
            {
                // The WebDrive fetch runs on a thread-pool thread while this thread shows the
                // modal progress window. The worker reports to the window through Begin and End.
                using (FrmProgressWindow frmProgressWindow = new FrmProgressWindow())
                {
                    EncryptFileOpThreadParam param = new EncryptFileOpThreadParam();
                    param.FileSpecs = new string[] { sDictationFile };
                    param.ProgressCallback = frmProgressWindow;
                    frmProgressWindow.Text = WLStrings.PROGRESS_TITLE_DECRYPTING;
                    // Cancel is disabled, so the download cannot be interrupted part-way.
                    frmProgressWindow.CancelButtonEnabled = false;

                    ThreadPool.QueueUserWorkItem(GetDictationFromWebDriveForPasswordChecking, param);
                    FormManager.I.WLMain.showModalFormInWLThread(frmProgressWindow);
                }

                // The real dictation is looked for under the XML path with its last extension
                // removed. If that file is not there, because the download failed or login was
                // refused, the empty result ends the operation before any password is asked for.
                dictationFilePath = DirectoryHelper.getFullFileNameWithoutExtension(sDictationFile);
                if (!DirectoryHelper.CommonFastFileExists(dictationFilePath))
                {
                    return new EncryptionOperationResultBase();
                }
            }

            // check if password is known already
            string pwdVal = GetValidPasswordFromPossiblePasswords(dictationFilePath);

            // The author read from the file's properties ("" when none can be read) selects the
            // settings password. The dialog gets no extra text.
            if (pwdVal == null)
            {
                // check all profile and temp (app session) passwords of author and ask for password
                pwdVal = GetPasswordForFile(dictationFilePath, getAuthorNameForDictFile(dictationFilePath), checkAuthorProfiles, useTmpPassword, isDPMDownload, null);
            }

            // Null comes from a cancelled dialog and "" means no usable password. Both stop before
            // any decryption starts.
            if (string.IsNullOrEmpty(pwdVal))
            {
                return new EncryptionOperationResultBase();
            }

            // Decrypts under the same name, with mode 0, and passes the synchronization and
            // conversion options on.
            return startEncryptDictation(enEncryptionOp.DECR, new string[] { dictationFilePath }, pwdVal, 0, webDriveSyncMode, convertDS2ToDSSAfterDecrypt);
        }

        /// <summary>
        /// Thread-pool worker that makes sure the dictation behind a WebDrive entry is present
        /// locally. It logs in if needed and synchronizes only the first spec. End sits in finally
        /// so that the progress window is always told the work is over, even when the fetch throws.
        /// </summary>
        private static void GetDictationFromWebDriveForPasswordChecking(object threadParam)
        {
            EncryptFileOpThreadParam param = threadParam as EncryptFileOpThreadParam;

            try
            {
                param.ProgressCallback.Begin();

                // The view is told it handles a single file when exactly one spec was passed.
                var decryptVM = new CommonDictationUploadVM(new WebDriveViewBase(param.ProgressCallback, param.FileSpecs.Length == 1), GetWebDriveFileTypes.DictationOnly);

                // If login is not possible, nothing is downloaded. The caller then finds no file
                // and returns an empty result.
                if (decryptVM.TryLoginToWebDriveIfNeeded(param.FileSpecs))
                {
                    decryptVM.SynchronizeSourceDictation(param.FileSpecs[0]);
                }
            }
            finally
            {
                param.ProgressCallback.End();
            }
        }

        /// <summary>
        /// Gets valid password for a file. By default, password could be already stored in RAM (checks first),
        /// password in QuickAcess (checks next) or asks user to input a password.
        /// </summary>
        /// <param name="sFile">File to check</param>
        /// <param name="authorName">Name of author, user profiles of recipient are checked</param>
        /// <param name="checkAuthorProfiles">If the passwords of author profiles should be checked</param>
        /// <param name="useTmpPassword">If RAM password should be checked</param>
        /// <param name="isDPMDownload">If request to DPM is done</param>
        /// <returns>Valid password or empty string if not</returns>
        internal static string GetPasswordForFile(string sFile, string authorName, enCheckAuthorProfiles checkAuthorProfiles, enUseTmpPassword useTmpPassword = enUseTmpPassword.NO, bool isDPMDownload = false, string additionalTextForPwdDlg = null)
        {
            // Candidates are the author's settings password, then the session password if allowed.
            // Each pass checks every candidate. If none fits, the list is replaced by the dialog
            // entry and the loop repeats until a match or Cancel. Example: settings "A" is wrong
            // and the session password is empty. A fails silently and the dialog opens. The user
            // types B, also wrong, so the wrong-password message shows and the dialog opens again.
            // The user types C, which fits, and C is returned.
            StringCollection vecPasswords = new StringCollection();
            string pwdVal;
            bool bCorrectPwd = false;
            // isDPMDownload goes straight to the settings lookup. A null or empty value is not
            // added as a candidate.
            pwdVal = UserSettController.I.getActivePasswordFromSettings(authorName, isDPMDownload);
            if (!string.IsNullOrEmpty(pwdVal))
            {
                vecPasswords.Add(pwdVal);
            }
            // The session password is added only when allowed and non-empty. If it equals the
            // settings password, the same value is simply checked twice.
            if (useTmpPassword == enUseTmpPassword.YES && !String.IsNullOrEmpty(m_sTmpPwd))
            {
                vecPasswords.Add(m_sTmpPwd);
            }

            bool bAskedUser = false;
            string sPwd = "";
            do
            {

                // On the first match, sPwd is set and the foreach is left. bCorrectPwd stays true,
                // so the do-while ends too.
                foreach (string pwd in vecPasswords)
                {
                    bCorrectPwd = checkPwd(sFile, pwd);
                    if (bCorrectPwd)
                    {
                        sPwd = pwd;
                        break;
                    }

                    //wrong one was given in the dialog, exit
                    if (bAskedUser)
                    {
                        // if in this loop -> pwd was not correct
                        FormManager.I.WLMain.showMsgBoxInWLThread(WLStrings.MESSAGE_ERROR_WRONG_PASSWORD_FOR_DECRYPTION,
                            WLStrings.PROGRESS_TITLE_DECRYPTING,
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }

                // Clearing the list means that after a dialog only the typed entry is checked. So
                // the wrong-password message appears at most once per dialog.
                if (!bCorrectPwd)
                {
                    vecPasswords.Clear();

                    // The title is the base text, " - " and the file name. The description is
                    // additionalTextForPwdDlg when author profiles are off or extra text was
                    // given, and otherwise the author-profile explanation, so with profiles off
                    // and no extra text it is null. The confirmation field is not editable and the
                    // dialog can be cancelled.
                    string sPass = askForPassword(WLStrings.FORM_TITLE_ENTER_DECR_PASSWORD + " - " + DirectoryHelper.getFileName(sFile),
                        (checkAuthorProfiles == enCheckAuthorProfiles.NO || !String.IsNullOrEmpty(additionalTextForPwdDlg)) ?
                            additionalTextForPwdDlg : WLStrings.TEXT_AUTHOR_PROFILE_PASSWORD_EXPLANATION,
                        false, true);
                    // From here on a failed check means the user typed a wrong password, so the
                    // message above is shown.
                    bAskedUser = true;

                    // Only null means Cancel. An empty string from OK is checked like any other
                    // entry, and the loop goes on.
                    if (sPass == null) //user pressed cancel
                        return null;

                    vecPasswords.Add(sPass);

                    // The typed entry becomes the session password before checkPwd runs on it.
                    // After the loop, the session password is therefore the last entry the user
                    // typed.
                    if (useTmpPassword == enUseTmpPassword.YES)
                        m_sTmpPwd = sPass;
                }

            } while (!bCorrectPwd);

            // The matching password is returned in the encoded form it was checked with.
            return sPwd;
        }

        /// <summary>
        /// Same as the full overload, for a non-DPM request with synchronization off and no DS2
        /// conversion.
        /// </summary>
        private static StringCollection preEncryptDictation(string sDictationFile, enCheckAuthorProfiles checkAuthorProfiles,
            enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog, string sPassword, enEncryptMode mode)
        {
            return preEncryptDictation(sDictationFile, checkAuthorProfiles,
            useTmpPassword, canCancelPwdDialog, sPassword, mode, false, enWebDriveSynchronizationMode.Off, false);
        }

        /// <summary>
        /// Password priority is: the explicit argument, then the settings password for the file's
        /// author, then the session password if allowed and non-empty, then the dialog. Example: no
        /// argument, empty settings, YES and an empty session password. The dialog opens with an
        /// editable confirmation field, and the typed value is stored as the session password and
        /// used.
        /// </summary>
        private static StringCollection preEncryptDictation(string sDictationFile, enCheckAuthorProfiles checkAuthorProfiles,
            enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog, string sPassword, enEncryptMode mode, 
            bool isDPMDownload, enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSBeforeEncrypt)
        {
            // Get author information
            string sPwd = "";

            if ((sPassword != null) && (sPassword != ""))
                sPwd = sPassword;
            else
            {
                sPwd = UserSettController.I.getActivePasswordFromSettings(getAuthorNameForDictFile(sDictationFile), isDPMDownload);
                // A null from settings becomes "", so the single empty check below covers both.
                sPwd = sPwd == null ? "" : sPwd;
            }

            if (sPwd == "")
            {
                // The dialog opens when the session password is not allowed or is still empty. The
                // author-profile explanation is shown only when profiles are checked. Whether the
                // dialog can be cancelled follows canCancelPwdDialog.
                if (useTmpPassword == enUseTmpPassword.NO ||
                    (useTmpPassword == enUseTmpPassword.YES && m_sTmpPwd == ""))
                {
                    // If password is empty - ask for password
                    sPwd = askForPassword(WLStrings.FORM_TITLE_ENTER_ENCR_PASSWORD + " - " + DirectoryHelper.getFileName(sDictationFile),
                        (checkAuthorProfiles== enCheckAuthorProfiles.YES) ?
                            WLStrings.TEXT_AUTHOR_PROFILE_PASSWORD_EXPLANATION : "",
                        true, (canCancelPwdDialog == enCanCancelPwdDialog.YES));
                }
                else
                    if (useTmpPassword == enUseTmpPassword.YES)
                        sPwd = m_sTmpPwd;
            }

            // A cancelled dialog gives an empty collection, so getResultFileName returns "". An
            // empty string entered with OK is not treated as Cancel and goes on to encryption.
            if (sPwd == null) //user pressed cancel
                return new StringCollection();

            // When the session password is allowed, the password actually used becomes the session
            // password, whether it was given, came from settings or was typed. Later YES calls
            // reuse it only when no argument and no settings password come first.
            if (useTmpPassword == enUseTmpPassword.YES)
                m_sTmpPwd = sPwd;

            // Only the output file list is kept from the result. It holds the target names that
            // were actually processed.
            return startEncryptDictation(enEncryptionOp.ENCR, new string[] { sDictationFile }, sPwd, mode, webDriveSyncMode, convertDS2ToDSSBeforeEncrypt).FilesInOperation;
        }

        /// <summary>
        /// Routes by role. The author path always uses Encrypt mode and always allows Cancel in the
        /// dialog, so canCancelPwdDialog matters only for transcriptionists. The transcriptionist
        /// path does not forward isDPMDownload.
        /// </summary>
        internal static string encryptDictation(string sDictationFile, enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog, string sPassword, bool isDPMDownload, 
                                                enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSBeforeEncrypt)
        {
            if (!RoleInfo.IsAuthor)
                return encryptDictationByTranscriptionist(sDictationFile, useTmpPassword, canCancelPwdDialog, sPassword, webDriveSyncMode, convertDS2ToDSSBeforeEncrypt);
            else
                return encryptDictationByAuthor(sDictationFile, useTmpPassword, sPassword, enEncryptMode.Encrypt, isDPMDownload, webDriveSyncMode, convertDS2ToDSSBeforeEncrypt);
        }

        /// <summary>
        /// Same as the full overload, with synchronization off and no DS2 conversion.
        /// </summary>
        internal static string encryptDictation(string sDictationFile, enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog, string sPassword, bool isDPMDownload)
        {
            return encryptDictation(sDictationFile, useTmpPassword, canCancelPwdDialog, sPassword, isDPMDownload, enWebDriveSynchronizationMode.Off, false);
        }

        internal static string encryptDictation(string sDictationFile, enUseTmpPassword useTmpPassword)
        {
            // Uses the defaults: the dialog can be cancelled, no explicit password, not a DPM
            // download.
            return encryptDictation(sDictationFile, useTmpPassword, enCanCancelPwdDialog.YES, null, false);
        }

        internal static string encryptDictation(string sDictationFile)
        {
            // Encrypts without using or updating the session password.
            return encryptDictation(sDictationFile, enUseTmpPassword.NO);
        }

        /// <summary>
        /// Clears the session password first, so it is also gone for any later call that allows it.
        /// This call itself does not use it.
        /// </summary>
        internal static string encryptDictationByAuthor(string sDictationFile)
        {
            clearTempPassword();
            return encryptDictationByAuthor(sDictationFile, enUseTmpPassword.NO);
        }

        internal static string encryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword)
        {
            // Asks for or looks up the password, since none is given.
            return encryptDictationByAuthor(sDictationFile, useTmpPassword, null);
        }

        internal static string encryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword, string sPassword)
        {
            // Uses the plain Encrypt mode.
            return encryptDictationByAuthor(sDictationFile, useTmpPassword, sPassword, enEncryptMode.Encrypt);
        }

        internal static string encryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword, string sPassword, enEncryptMode mode)
        {
            // Not a DPM download.
            return encryptDictationByAuthor(sDictationFile, useTmpPassword, sPassword, mode, false);
        }

        internal static string encryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword, string sPassword, enEncryptMode mode, bool isDPMDownload)
        {
            // Synchronization off and no DS2 conversion.
            return encryptDictationByAuthor(sDictationFile, useTmpPassword, sPassword, mode, isDPMDownload, enWebDriveSynchronizationMode.Off, false);
        }

        /// <summary>
        /// Author encryption. Author profiles follow the Encr_UseAuthorProfilePwd setting, and the
        /// password dialog can always be cancelled. The result is the first target file name, or ""
        /// on cancel.
        /// </summary>
        internal static string encryptDictationByAuthor(string sDictationFile, enUseTmpPassword useTmpPassword, string sPassword, enEncryptMode mode,
                                                        bool isDPMDownload, enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSBeforeEncrypt)
        {
            StringCollection fileNames =
                preEncryptDictation(sDictationFile,
                                    (UserSettController.QuickAccess.Encr_UseAuthorProfilePwd) ? enCheckAuthorProfiles.YES : enCheckAuthorProfiles.NO,
                                    useTmpPassword, enCanCancelPwdDialog.YES, sPassword, mode, isDPMDownload, webDriveSyncMode, convertDS2ToDSSBeforeEncrypt);

            return getResultFileName(fileNames);
        }

        /// <summary>
        /// Clears the session password, then encrypts with a dialog that cannot be cancelled, so
        /// the user must enter a password.
        /// </summary>
        internal static string encryptDictationByTranscriptionist(string sDictationFile)
        {
            clearTempPassword();
            return encryptDictationByTranscriptionist(sDictationFile, enUseTmpPassword.NO, enCanCancelPwdDialog.NO);
        }

        internal static string encryptDictationByTranscriptionist(string sDictationFile, enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog)
        {
            // No explicit password.
            return encryptDictationByTranscriptionist(sDictationFile, useTmpPassword, canCancelPwdDialog, null);
        }

        internal static string encryptDictationByTranscriptionist(string sDictationFile, enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog, string sPassword)
        {
            // Synchronization off and no DS2 conversion.
            return encryptDictationByTranscriptionist(sDictationFile, useTmpPassword, canCancelPwdDialog, sPassword, enWebDriveSynchronizationMode.Off, false);
        }

        /// <summary>
        /// Transcriptionist encryption always uses Encrypt mode. The settings password is looked up
        /// as if this were not a DPM download.
        /// </summary>
        internal static string encryptDictationByTranscriptionist(string sDictationFile, enUseTmpPassword useTmpPassword, enCanCancelPwdDialog canCancelPwdDialog,
                                                                  string sPassword, enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSSBeforeEncrypt)
        {
            StringCollection fileNames =
                preEncryptDictation(sDictationFile,
                                    (UserSettController.QuickAccess.Encr_UseAuthorProfilePwd) ? enCheckAuthorProfiles.YES : enCheckAuthorProfiles.NO,
                                    useTmpPassword, canCancelPwdDialog, sPassword, enEncryptMode.Encrypt, false, webDriveSyncMode, convertDS2ToDSSBeforeEncrypt);

            return getResultFileName(fileNames);
        }

        /// <summary>
        /// The first file in the result, or "" for a null or empty collection. Callers such as
        /// decryptToTemp treat "" as "nothing produced".
        /// </summary>
        private static string getResultFileName(StringCollection collEncryptResult)
        {
            if (collEncryptResult == null || collEncryptResult.Count == 0)
                return "";

            return collEncryptResult[0];
        }

        /// <summary>
        /// Reads the author from the dictation's properties, or "" when no property object can be
        /// obtained. The name selects which settings password applies.
        /// </summary>
        internal static string getAuthorNameForDictFile(string sDictationFile)
        {
            IDictationProperty dictationProperty = DictContWrapper.getDictationPropertyObject(sDictationFile);
            if (dictationProperty != null)
                return dictationProperty.Author;
            else
                return "";
        }

        /// <summary>
        /// Puts the request into a thread parameter and runs doEncryptInThread on the thread pool
        /// behind a modal progress window. It then turns the worker's source-to-target map into a
        /// flat list of target files. The returned Password is the same encoded value that was
        /// passed in.
        /// </summary>
        private static EncryptionOperationResultBase startEncryptDictation(enEncryptionOp operation, string[] arrFileSpecs, string sPwd, enEncryptMode mode,
                                                        enWebDriveSynchronizationMode webDriveSyncMode, bool convertDS2ToDSS)
        {
            EncryptFileOpThreadParam param = new EncryptFileOpThreadParam();
            param.FileSpecs = arrFileSpecs;
            param.Password = sPwd;
            param.EncrOperation = operation;
            param.EncryptionMode = mode;
            param.WebDriveSynchronizationMode = webDriveSyncMode;
            param.ConvertDS2ToDSS = convertDS2ToDSS;

            using (FrmProgressWindow frmProgressWindow = new FrmProgressWindow())
            {
                // The title tells encryption from decryption, and Cancel is disabled for both.
                frmProgressWindow.Text = operation == enEncryptionOp.ENCR ? WLStrings.PROGRESS_TITLE_ENCRYPTING : WLStrings.PROGRESS_TITLE_DECRYPTING;
                frmProgressWindow.CancelButtonEnabled = false;

                // The window is handed to the worker before the work item is queued. Queuing
                // happens before the modal call, so the worker may already be running when the
                // window appears.
                param.CallbackObject = frmProgressWindow;
                ThreadPool.QueueUserWorkItem(doEncryptInThread, param);
                FormManager.I.WLMain.showModalFormInWLThread(frmProgressWindow);
            }

            // The result starts with an empty FilesInOperation collection, which is filled below.
            EncryptionOperationResultBase opResult = new EncryptionOperationResultBase(true);

            // Enumerating a NameValueCollection yields each source key once. GetValues returns
            // every target added under that key, so a source that appeared twice contributes both
            // targets. The collection is set in the worker's finally block, so it holds the files
            // finished before any early stop.
            foreach (string filename in param.FilesInOperation)
            {
                opResult.FilesInOperation.AddRange(param.FilesInOperation.GetValues(filename));
            }
            // Stores the encoded password so that callers can reuse exactly what opened or locked
            // the file.
            opResult.Password = sPwd;

            return opResult;
        }

        /// <summary>
        /// Callback method for ThreadPool for starting encrypt/decrypt operation in a background thread.
        /// </summary>
        /// <param name="threadParam">Thread parameter</param>
        private static void doEncryptInThread(object threadParam)
        {
            // A parameter of the wrong type becomes null through the as-cast and leads to the
            // ExArgument below.
            EncryptFileOpThreadParam param = threadParam as EncryptFileOpThreadParam;

            if (param == null)
            {
                throw new ExArgument("doEncryptInThread: Thread parameter can not be null!");
            }

            // The same parameter carries the specs, the options, the progress callbacks and, once
            // done, the result map.
            encryptDictations(param.FileSpecs, param);
        }

        /// <summary>
        /// Asks a Yes/No overwrite question on the worklist thread. Yes maps to YES, No to NO, and
        /// any other result keeps the initial CANCEL. NO_ALL is never produced here.
        /// </summary>
        private static enFileOpDialogResult displayOverwriteDialog(string sFileName)
        {
            enFileOpDialogResult result = enFileOpDialogResult.CANCEL;

            DialogResult dlgRes = FormManager.I.WLMain.showMsgBoxInWLThread(string.Format(WLStrings.MESSAGE_CONFIRM_OVERWRITE_DICT_X, sFileName),
                WLStrings.MESSAGE_TITLE_OVERWRITE_DICT_GENERIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (dlgRes == DialogResult.Yes)
                result = enFileOpDialogResult.YES;
            else if (dlgRes == DialogResult.No)
                result = enFileOpDialogResult.NO;
            return result;
        }

        /// <summary>
        /// Encrypts (or decrypts) a dictation to the same name without changing the filename extension.
        /// </summary>
        /// <param name="arrFileSpecs">File specs to be encrypted</param>
        private static void encryptDictations(string[] arrFileSpecs, EncryptFileOpThreadParam threadParam)
        {
            // Maps each source spec to its final target name, for files that were actually
            // processed. It is handed to the parameter in finally, so callers see the files
            // finished before any return.
            NameValueCollection filesInOperation = new NameValueCollection();

            // The thread parameter is present whenever this runs from doEncryptInThread, and then
            // progress is reported.
            bool bRunFromBackground = (threadParam != null);
            bool bExceptionHandled = false;

            // The outer range counts files. Each file gets its own 0–100 range and adds one step
            // when it is done.
            if (bRunFromBackground && arrFileSpecs.Length > 0)
            {
                threadParam.ProgressCallback.Begin(0, arrFileSpecs.Length);
            }

            try
            {
                CommonDictationUploadVM encryptDictationVM = null;
                WebDriveViewBase webDriveView = null;

                // The WebDrive view and upload view model are created once for all files. If login
                // fails, the method returns before any file is touched and the result stays empty.
                if (threadParam.WebDriveSynchronizationMode != enWebDriveSynchronizationMode.Off) /* Option 'synchronize with WebDrive' */
                {
                    webDriveView = new WebDriveViewBase(threadParam.ProgressCallback, arrFileSpecs.Length == 1);
                    encryptDictationVM = new CommonDictationUploadVM(webDriveView, GetWebDriveFileTypes.DictationOnly);
                    if (!encryptDictationVM.TryLoginToWebDriveIfNeeded(arrFileSpecs))
                        return;
                }

                // The utility comes from the ObjectFactory container. It only decides per file
                // whether the path belongs to WebDrive.
                WebDriveUtility webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();

                // Loop through all dictations
                foreach (string sFileSpec in arrFileSpecs)
                {
                    // WebDrive paths are checked for name clashes through their .xml entries, and
                    // local paths through the file itself.
                    bool isWebDrivePath = webDriveUtility.IsWebDrivePath(sFileSpec); 
                    // DSSPRO means the target has a new name and the source is deleted afterwards.
                    // DSS means decrypt in place and then convert to a .dss target. WAV means
                    // convert to the target first and then encrypt it.
                    bool bChangedToDSSPRO = false;
                    bool bChangedToDSS = false;
                    bool bChangedToWAV = false;

                    string sSourceFileName = sFileSpec;
                    string sTargetFileName = sFileSpec;
                    // The extension is lowercased so that the comparisons below ignore case.
                    string sFileSpecExt = System.IO.Path.GetExtension(sFileSpec).ToLower();

                    // check operation/forced condition
                    if (bRunFromBackground && threadParam.ProgressCallback.IsAborting)
                    {
                        // If user aborted encryption, then break the loop
                        return;
                    }

                    // Stays false until Encrypt or Decrypt returns without throwing, and only such
                    // files are added to the result.
                    FileOperationResult encryptionResult = new FileOperationResult(false);

                    // Deleting read-only files is allowed while one file is processed. The
                    // previous value is restored once that file's try/catch is over.
                    bool bCanDeleteReadOnlyFiles = DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles;
                    DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = true;
                    try
                    {
                        if (bRunFromBackground && !threadParam.ProgressCallback.IsAborting)
                        {
                            threadParam.ProgressCallback.SetProgressLabel(DirectoryHelper.getFileName(sFileSpec));
                            threadParam.ProgressCallback.SetRange(0, 100);
                        }

                        // A local copy, so switching to DS2 format for one file does not change
                        // the mode for the next file.
                        enEncryptMode encryptMode = threadParam.EncryptionMode;

                        // Change SpeechAir dictations for DSS Pro mode
                        if (UserSettController.QuickAccess.Dict_ModeDSS && threadParam.EncrOperation == enEncryptionOp.ENCR &&
                            sFileSpecExt == ".ds2" && threadParam.ConvertDS2ToDSS)
                        {
                            // DSS mode, encrypting a .ds2 with conversion requested: rec.ds2
                            // becomes rec.dss. It is converted first and then encrypted under the
                            // new name.
                            sTargetFileName = Path.ChangeExtension(sSourceFileName, ".dss");
                            bChangedToWAV = true;
                        }
                        else if (UserSettController.QuickAccess.Dict_ModeDSSPro && threadParam.EncrOperation == enEncryptionOp.ENCR &&
                            encryptMode == enEncryptMode.DMENC_FORMAT_WAV && sFileSpecExt == ".dss")
                        {
                            // DSS Pro mode, encrypting a .dss in WAV-format mode: rec.dss is
                            // written as rec.ds2 in DS2 format, with no separate conversion step.
                            sTargetFileName = Path.ChangeExtension(sSourceFileName, ".ds2");
                            encryptMode = enEncryptMode.DMENC_FORMAT_DS2;
                            bChangedToDSSPRO = true;
                        }
                        else if (threadParam.EncrOperation == enEncryptionOp.DECR &&
                            sFileSpecExt == ".ds2" && UserSettController.QuickAccess.Dict_ModeDSS)
                        {
                            // Check DS2 format file
                            IDictationFileAudioInformation dictFileAudioInfo = DictContWrapper.getDictationAudioInfoObject(sSourceFileName);
                            // DSS mode, decrypting a .ds2 whose sample rate differs from
                            // QUALITYPLAY: decryption writes straight to a .dss target. When the
                            // rate matches or no audio info exists, the file is converted only if
                            // ConvertDS2ToDSS is set.
                            if (dictFileAudioInfo != null && dictFileAudioInfo.SamplesPerSec != SupportedAudioFormats.QUALITYPLAY.SamplesPerSec)
                            {
                                sTargetFileName = Path.ChangeExtension(sSourceFileName, ".dss");
                                bChangedToDSSPRO = true;
                            }
                            else if (threadParam.ConvertDS2ToDSS)
                            {
                                // Conversion requested: decryption happens in place, and a later
                                // step converts the file to the .dss target.
                                sTargetFileName = Path.ChangeExtension(sSourceFileName, ".dss");
                                bChangedToDSS = true;
                            }
                        }

                        // Name clashes matter only when the target name differs from the source.
                        if (bChangedToDSSPRO || bChangedToDSS || bChangedToWAV)
                        {
                            if (isWebDrivePath)
                            {
                                // On WebDrive, a free name is found by counter. The counter starts
                                // at 2 and is padded with zeros to at least four characters, so a
                                // counter string "7" gives "0007". Base name + "_" + counter +
                                // extension is tried until no matching .xml entry exists. Counter
                                // strings of four or more characters are kept as they are.
                                if (DirectoryHelper.CommonFastFileExists(sTargetFileName + ".xml"))
                                {
                                    // Find unique filename
                                    int iFileCounter = 2;
                                    string sBaseFileName = DirectoryHelper.getFullFileNameWithoutExtension(sTargetFileName);
                                    string sFileExt = DirectoryHelper.getFileExtension(sTargetFileName, true);
                                    string sNewFileSpec;
                                    string sNewFileSpecXML;
                                    do
                                    {
                                        string formattedCounter = NumberHelper.intToInnerString(iFileCounter++);
                                        formattedCounter = formattedCounter.PadLeft(Math.Max(formattedCounter.Length, 4), '0');
                                        sNewFileSpec = sBaseFileName + "_" + formattedCounter + sFileExt;
                                        sNewFileSpecXML = sNewFileSpec + ".xml";
                                    } while (DirectoryHelper.CommonFastFileExists(sNewFileSpecXML));
                                    sTargetFileName = sNewFileSpec;
                                }
                            }
                            else
                            {
                                // If file exists in the destination path, aks for override it
                                if (DirectoryHelper.CommonFastFileExists(sTargetFileName))
                                {
                                    // If overwrite not forced, ask for overwrting
                                    var confirmOverwrite = displayOverwriteDialog(sTargetFileName);
                                    // A No answer returns from the whole method, so this file and
                                    // every later file are skipped. Only the earlier files stay in
                                    // the result. Yes goes on and replaces the existing target.
                                    if (confirmOverwrite == enFileOpDialogResult.NO || confirmOverwrite == enFileOpDialogResult.NO_ALL)
                                    {
                                        return;
                                    }
                                }
                            }
                        }

                        if (bChangedToWAV)
                        {
                            // The source is converted to STANDARDPLAY format in temp, and the
                            // converted file is moved onto the target, with any existing target
                            // kept for rollback. The flag is then set so that the source is
                            // deleted at the end.
                            PerformConvertWithRollbackPossibility(sSourceFileName, sTargetFileName, threadParam.WebDriveSynchronizationMode != enWebDriveSynchronizationMode.Off, encryptDictationVM, 
                                sourceDictation => {
                                    string tempDictFile = null;
                                    ConvertHelper.ConvertDictationAsynchronously(sourceDictation, UserSettController.QuickAccess.USER_TEMP_PATH, 
                                        SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, ref tempDictFile, false, null);
                                    return tempDictFile;
                                });

                            bChangedToDSSPRO = true;
                        }

                        // Source and destination per case: WAV encrypts the converted target in
                        // place, DSS decrypts the source in place, DSSPRO writes from source to
                        // target, and otherwise target equals source. The password is decoded only
                        // here, just before the performer is created.
                        string sCurrentFileSpec = bChangedToWAV ? sTargetFileName : sSourceFileName;
                        string sDestFileSpec = bChangedToDSS ? sSourceFileName : sTargetFileName;

                        //call Encryption Performer Object to do the job
                        EncryptionPerformer encrypt =
                            new EncryptionPerformer(sCurrentFileSpec, sDestFileSpec,
                                            FrmPwdDlg.EncryptionObject.DecryptString(threadParam.Password), encryptMode,
                                            threadParam.OnProgress);
                        //if the file is open for recording/playback, stop recording/playback and close it
                        PlayRecController.I.closeFileIfOpened(sSourceFileName);

                        //make temporary file writeable if it was readonly 
                        DictContWrapper.DictFileMan.HandleReadOnlyFlag(sSourceFileName, false);
                        //do encryption/decryption
                        if (threadParam.EncrOperation == enEncryptionOp.ENCR)
                            encrypt.Encrypt();
                        else
                            encrypt.Decrypt();

                        // Set only after Encrypt or Decrypt returned, so a thrown error keeps this
                        // file out of the result.
                        encryptionResult.OperationHappened = true;

                        if (bRunFromBackground && !threadParam.ProgressCallback.IsAborting)
                        {
                            // Fills the file's own 0–100 range unless an abort is in progress.
                            threadParam.ProgressCallback.StepTo(100);
                        }

                        if (bChangedToDSS)
                        {
                            // The decrypted source is converted into the .dss target, with any
                            // existing target kept for rollback. The flag then causes the source
                            // to be deleted.
                            PerformConvertWithRollbackPossibility(sSourceFileName, sTargetFileName, threadParam.WebDriveSynchronizationMode != enWebDriveSynchronizationMode.Off, encryptDictationVM,
                                sourceDictation => {
                                    string tempDictFile = null;
                                    ConvertHelper.ConvertDictationAsynchronously(sourceDictation, UserSettController.QuickAccess.USER_TEMP_PATH,
                                        SupportedAudioFormats.STANDARDPLAY.WaveFormatEx, ref tempDictFile, false, null);
                                    return tempDictFile;
                                });

                            bChangedToDSSPRO = true;
                        }

                        // Once the data sits under a new name, the source is deleted directly and
                        // its list entry replaced by the target. The grid's BeginUpdate/EndUpdate
                        // pair sits in try/finally, so the grid is always released.
                        if (bChangedToDSSPRO)
                        {// tell the dictation list that filename has changed
                            try
                            {
                                if (MainGridController.ActiveGrid != null)
                                    MainGridController.ActiveGrid.BeginUpdate();

                                // Do not use RecycleBin because it shows a progress window, but we want to do all in one
                                // and close the progress window at the end.
                                DeleteHelper.deleteDictations(new string[] { sSourceFileName }, false, false);
                                FolderDSManager.I.deleteDictationEntry(sSourceFileName);
                                FolderDSManager.I.refreshDictationEntry(sTargetFileName);
                            }
                            finally
                            {
                                if (MainGridController.ActiveGrid != null)
                                    MainGridController.ActiveGrid.EndUpdate();
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // Errors are logged with the file spec and shown to the user. After the
                        // read-only setting is restored, the method returns and the remaining
                        // files are skipped.
                        bExceptionHandled = true;

                        Trace.LogError(sFileSpec);
                        Trace.LogError(ex);
                        showEncryptionErrors(ex);
                    }

                    DictContWrapper.DictFileMan.CanDeleteReadOnlyFiles = bCanDeleteReadOnlyFiles;
                    if (bExceptionHandled)
                    {
                        return;
                    }

                    // If encryption/decription was successful, add it to the list
                    if (encryptionResult.OperationHappened)
                    {                        
                        // Processed files are queued for WebDrive upload, renamed ones with their
                        // new name. If queuing fails, the method returns and this file is not
                        // added to the result.
                        if (threadParam.WebDriveSynchronizationMode != enWebDriveSynchronizationMode.Off) /* Option 'synchronize with WebDrive' */
                        {
                            if (bChangedToDSSPRO)
                            {
                                if (!encryptDictationVM.AddDictationToUploadQueueWithNewName(sFileSpec, sTargetFileName))
                                    return;
                            }
                            else
                            {
                                if (!encryptDictationVM.AddDictationToUploadQueue(sFileSpec))
                                    return;
                            }

                            // The view may report the spec under which the dictation was queued.
                            // That spec then replaces the target name in the result.
                            if (!string.IsNullOrEmpty(webDriveView.DictationFileSpec))
                                sTargetFileName = webDriveView.DictationFileSpec;
                        }

                        // Records the source spec with its final target name.
                        filesInOperation.Add(sFileSpec, sTargetFileName);
                    }

                    if (bRunFromBackground)
                    {
                        // Aborts are checked again after each file, before the outer progress
                        // advances.
                        if (threadParam.ProgressCallback.IsAborting)
                        {
                            return;
                        }

                        threadParam.ProgressCallback.Increment(1);
                    }
                } // foreach
            }
            finally
            {
                // Runs on every exit, so startEncryptDictation always finds a collection, possibly
                // partial or empty. BeginEndCallback.End then signals the end of the work.
                threadParam.FilesInOperation = filesInOperation;
                if (bRunFromBackground)
                {
                    threadParam.BeginEndCallback.End();
                }
            }
        }

        /// <summary>
        /// Converts the source onto the destination. An existing destination is first moved aside
        /// into its own GUID folder under temp, and it is put back if the conversion or the move
        /// fails. The original exception is always rethrown, and the GUID folder is removed in the
        /// finally block unless the backed-up file could not be put back.
        /// </summary>
        private static void PerformConvertWithRollbackPossibility(string sourceDictation, string destinationDictation, bool useWebDrive, 
            CommonDictationUploadVM encryptDictationVM, Func<string, string> convertAction)
        {
            // Stays null when no existing destination was backed up. The rollback and the cleanup
            // below then do nothing.
            string sTempFileName = null;

            try
            {
                // Check destination file exists - in this case, rename it temporarly for the convert operation
                if (DirectoryHelper.CommonFastFileExists(destinationDictation))
                {
                    // Each backup gets its own GUID folder under temp, so it keeps the
                    // destination's file name without clashing. For example, D:\x\rec.dss is moved
                    // to <temp>\<guid>\rec.dss.
                    sTempFileName = System.IO.Path.Combine(DirectoryHelper.getTempDirectory(), Guid.NewGuid().ToString());
                    if (!System.IO.Directory.Exists(sTempFileName))
                    {
                        System.IO.Directory.CreateDirectory(sTempFileName);
                    }
                    sTempFileName = System.IO.Path.Combine(sTempFileName, System.IO.Path.GetFileName(destinationDictation));

                    DictContWrapper.moveDictation(destinationDictation, sTempFileName);
                }

                // convertAction returns the path of the converted file, which is then moved onto
                // the destination.
                DictContWrapper.moveDictation(convertAction.Invoke(sourceDictation), destinationDictation);
            }
            catch
            {
                // Rollback happens only when a backup exists. Without one, the exception is
                // rethrown unchanged.
                if (!String.IsNullOrEmpty(sTempFileName))
                {
                    try
                    {
                        // Any partial destination is removed first, so the backup can be moved
                        // back under the same name.
                        if (DirectoryHelper.CommonFastFileExists(destinationDictation))
                        {
                            DictContWrapper.deleteDictation(destinationDictation);
                        }
                        DictContWrapper.moveDictation(sTempFileName, destinationDictation);

                        if (useWebDrive)
                        {
                            // add converted dictation to upload queue since the encrypted version was already uploaded
                            encryptDictationVM.AddDictationToUploadQueue(destinationDictation);
                        }
                    }
                    catch
                    {
                        // Keep the backup folder when the file could not be put back.
                        if (DirectoryHelper.CommonFastFileExists(sTempFileName))
                        {
                            // Clearing the name stops finally from deleting the folder that holds
                            // the only copy of the original.
                            Trace.LogError("PerformConvertWithRollbackPossibility: original file kept in " + sTempFileName);
                            sTempFileName = null;
                        }
                    }
                }

                // The original exception goes up to encryptDictations, which logs it, shows it and
                // stops processing files.
                throw;
            }
            finally
            {
                // After success or after a completed restore, the GUID folder is deleted. On
                // success this discards the old destination, so the overwrite becomes final.
                if (!string.IsNullOrEmpty(sTempFileName))
                {
                    DirectoryHelper.deleteDirectorySafe(System.IO.Path.GetDirectoryName(sTempFileName));
                }
            }
        }

        /// <summary>
        /// Starts from the generic error text and replaces it in this order: a specific dictation
        /// API HRESULT gets a localized not-supported message. An inner UnauthorizedAccessException
        /// gets the access-denied text. An inner IOException with one particular HRESULT gets the
        /// access-denied text plus its own message in parentheses. The first matching case wins.
        /// </summary>
        private static void showEncryptionErrors(Exception ex)
        {
            string sError = ErrorHelper.ErrorString(ex);
            ExSPCAPIError exSPCAPIError = ex as ExSPCAPIError;
            if (exSPCAPIError != null && exSPCAPIError.HResult == unchecked((int)0x8004313E))
            {
                sError = WLStrings.ERR_ENCR_OF_OLYMPUS_DSS_NOT_SUPP_IN_DSSPRO_MODE;
            }
            else if (ex.InnerException is UnauthorizedAccessException)
            {
                sError = global::Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonErrorStrings.ERROR_ACCESS_TO_THE_PATH_DENIED;
            }
            else if (ex.InnerException is IOException && Marshal.GetHRForException(ex.InnerException) == -2147024864)
            {
                sError = global::Zentevik.GALNENIA.SpeechExec.Common.Resources.CommonErrorStrings.ERROR_ACCESS_TO_THE_PATH_DENIED;
                sError += Environment.NewLine + Environment.NewLine;
                sError += "(" + ex.InnerException.Message + ")";
            }

            FormManager.MsgBoxError(sError);
        }

        #region private member data

        /// <summary>
        /// Result of one encryption or decryption. FileName is the first output or "",
        /// FilesInOperation lists the target paths, and Password is the encoded password used. Both
        /// constructors leave FilesInOperation as a new, empty collection.
        /// </summary>
        internal class EncryptionOperationResultBase
        {
            internal EncryptionOperationResultBase() : this(false) { }
            internal string FileName = "";
            internal string Password;
            internal StringCollection FilesInOperation;

            internal EncryptionOperationResultBase(bool bInitFilesCollection)
            {
                FilesInOperation = new StringCollection();
            }
        }

        /// <summary>
        /// Two-valued flags with NO first, so the default value of each enum is NO.
        /// </summary>
        internal enum enCanCancelPwdDialog { NO, YES }
        internal enum enCheckAuthorProfiles { NO, YES }
        /// <summary>
        /// ENCR encrypts and DECR decrypts. The worker, the progress title and the conversion cases
        /// all branch on it.
        /// </summary>
        internal enum enEncryptionOp { ENCR, DECR }
        internal enum enUseTmpPassword { NO, YES }
        /// <summary>
        /// The session password, shared by every call in the process through this static field. ""
        /// means none is set. It is changed only by clearTempPassword, GetPasswordForFile and
        /// preEncryptDictation.
        /// </summary>
        private static string m_sTmpPwd = "";

        #endregion // private member data
    }
}
