using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Windows.Documents;
using System.Linq;
using System.Xml.XPath;
using Zentevik.GALNENIA.SpeechExec.SR;
using Zentevik.GALNENIA.SpeechExec.Dictation;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Common.Alerts;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.SREngine;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Analytics;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive;
using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Domain;
using Zentevik.GALNENIA.SpeechExec.Customizations;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.Client.Interfaces;
using System.Windows.Threading;
using Zentevik.GALNENIA.SpeechExec.Delivery;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Common.Version;
using SpeechExec.WebDrive.Context.Enums;
using SpeechExec.WorklistPlayback.Services;
using Zentevik.GALNENIA.SpeechExec.Worklist.Timer;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
{
    internal sealed partial class FunctionalityHandlers
    {
        #region DPM

        /// <summary>
        /// Starts a DPM download. A true argument runs the manual download; false runs the
        /// automatic download with the FromDPM type. Nothing happens while the DPM
        /// source-training-info form or the FlexNet license window is open. Both checks mask the
        /// open-forms bit set, so other forms open at the same time do not block the download.
        /// </summary>
        private static void performDPMDownload(bool bForcedDownload)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "performDPMDownload", "{0}", bForcedDownload);
            //breaking function call in case of form with PST files source training info is opened
            if ((FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.DpmSourceTrainingInfo) == OpenFormTypes.DpmSourceTrainingInfo ||
                (FormManager.I.CurrentlyOpenFormTypes & OpenFormTypes.FlexNetLicenseWindow) == OpenFormTypes.FlexNetLicenseWindow) 
            {
                return;
            } // if
            try
            {
                // The wait cursor goes on whichever form is topmost now. The finally block resets
                // TopMostForm's cursor whether the download succeeds or throws.
                FormManager.I.TopMostForm.FormCursor = Cursors.WaitCursor;
                if (bForcedDownload)
                {
                    DPMAutoDownloadHelper.I.performDPMManualDownload();
	            }
                else
                {
                    DPMAutoDownloadHelper.I.performDPMAutoDownload (enDPMDownloadType.FromDPM);
                } // else
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
            finally
            {
                FormManager.I.TopMostForm.FormCursor = Cursors.Default;
            } // finally
        } // performDPMDownload (bool bForcedDownload)

        #endregion //DPM

        #region external programs

        /// <summary>
        /// Reads three user settings by ID: an enable flag, a program path and a command line. It
        /// launches only when the flag is true. The path is trimmed of surrounding whitespace and
        /// the arguments are passed unchanged. If the flag is false, nothing is read beyond the
        /// flag.
        /// </summary>
        internal static void startExternalApplication(SettingID enablingSettID, SettingID appPathSettID, SettingID appCmdLineSettID)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "startExternalApplication");
            if (UserSettController.I.getBoolItem(enablingSettID).BoolValue)
            {
                string appFileName = UserSettController.I.getStringItem(appPathSettID).Value.Trim();
                string commandLineParams = UserSettController.I.getStringItem(appCmdLineSettID).Value;
                startExternalApplication (appFileName, commandLineParams);
            } // if
        } // startExternalApplication

        /// <summary>
        /// Launches a program or document through the Windows shell. An empty or null file name
        /// does nothing. UseShellExecute lets appFileName be a document or URL handled by its
        /// associated program. ErrorDialog with the main form's handle makes Windows show its own
        /// error dialog, owned by the main form, when the target cannot be started.
        /// </summary>
        internal static void startExternalApplication(String appFileName, String commandLineParams)
        {
            if (!String.IsNullOrEmpty(appFileName))
            {
                Trace.Log(string.Format("startExternalApplication: {0} [{1}]", appFileName, commandLineParams));
                System.Diagnostics.Process process = new System.Diagnostics.Process();


                process.StartInfo.FileName = appFileName;
                process.StartInfo.Arguments = commandLineParams;
                process.StartInfo.UseShellExecute = true;
                process.StartInfo.ErrorDialog = true;
                process.StartInfo.ErrorDialogParentHandle = WorklistMainClass.I.MainForm.Handle;

                try
                {
                    // Any exception from Start is caught here and not rethrown. The user learns of
                    // a failure only through the shell error dialog configured above.
                    process.Start();
                }
                catch
                {

                }
            } // if
        } // startExternalApplication
        #endregion //external programs

        #region DPM

        /// <summary>
        /// Pushes the application's DPM settings to the device. Errors are shown in an error
        /// message and go no further. Compare transferSettingsFromDPM below, which moves settings
        /// the other way.
        /// </summary>
        internal static void transferSettingsToDPM()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "transferSettingsToDPM");
            try
            {
                DPMController.I.transferSettingsToDPM();
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
        } // transferSettingsToDPM

        internal static void transferSettingsFromDPM()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "transferSettingsFromDPM");
            try
            {
                DPMController.I.transferSettingsFromDPM();
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
        } // transferSettingsFromDPM

        /// <summary>
        /// Imports DPM settings from a file, only when a controller exists and exactly one DPM is
        /// connected. isOnlyOneDPMConnected receives the texts for the no-device and
        /// too-many-devices cases. The null check comes first, so the method call is never made on
        /// a missing controller.
        /// </summary>
        internal static void importDPMSettings()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "importDPMSettings");
            if (DPMController.I == null ||
                !DPMController.I.isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES))
            {
                return;
            } // if
            DPMController.I.importDPMSettingsFromFile();
        } // importDPMSettings

        /// <summary>
        /// Exports the connected DPM's settings to a file, with the same controller and
        /// single-device guard as importDPMSettings.
        /// </summary>
        internal static void exportDPMSettings()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "exportDPMSettings");
            if (DPMController.I == null ||
                !DPMController.I.isOnlyOneDPMConnected(WLStrings.MESSAGE_ERROR_DPM_NO_CONNECTED_DEVICE, WLStrings.MESSAGE_ERROR_TOO_MUCH_DEVICES))
            {
                return;
            } // if
            DPMController.I.exportDPMSettingsToFile();
        } // exportDPMSettings

        /// <summary>
        /// Starts a purge from user settings. Nothing happens unless purging is enabled. With
        /// common settings, it runs only when the all-folders flag is set. It then passes the same
        /// flag, day count and keep-attached-documents value for both groups of three arguments.
        /// Otherwise the archive folder's and backup folder's own flag, days and keep-documents
        /// values are passed in those two groups.
        /// </summary>
        internal static void performAutoPurge()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "performAutoPurge");
            try
            {
                if (UserSettController.QuickAccess.WL_PurgingEnabled)
                {
                    if (UserSettController.QuickAccess.WL_PurgeByCommonSetts)
                    {
                        if (UserSettController.QuickAccess.WL_PurgingAllFoldersEnable)
                        {
                            PurgeHelper.startPurge(
                                UserSettController.QuickAccess.WL_PurgingAllFoldersEnable,
                                UserSettController.QuickAccess.WL_PurgingDays,
                                UserSettController.QuickAccess.WL_DoNotPurgeAttachedDocuments,
                                UserSettController.QuickAccess.WL_PurgingAllFoldersEnable,
                                UserSettController.QuickAccess.WL_PurgingDays,
                                UserSettController.QuickAccess.WL_DoNotPurgeAttachedDocuments
                            ); // startPurge
                        } // if
                    }
                    else
                    {
                        PurgeHelper.startPurge(
                            UserSettController.QuickAccess.WL_PurgeArchiveFolder,
                            UserSettController.QuickAccess.WL_PurgeArchiveDays,
                            UserSettController.QuickAccess.WL_PurgeArchiveKeepDocs,
                            UserSettController.QuickAccess.WL_PurgeBackupFolder,
                            UserSettController.QuickAccess.WL_PurgeBackupDays,
                            UserSettController.QuickAccess.WL_PurgeBackupKeepDocs
                        ); // startPurge
                    } // else
                } // if
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            }
        } // performAutoPurge

        internal static void performLocalWorkSynchronize()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "performLocalWorkSynchronize");
            try
            {
                // Always asks the user to choose folders, as the synchronization type requests.
                LocalWorkSyncHelper.Synchronize(SynchronizationType.AlwaysShowFolderChoosingDialog);
            }
            catch (Exception exception)
            {
                ErrorHelper.ShowErrorMessage(exception);
            }
        } // performLocalWorkSynchronize

        /// <summary>
        /// Unarchives a dictation. Failures are shown as an error, and the finally block still runs
        /// afterwards. That block refreshes the file list's row-dependent commands so they match
        /// the new state. It also restarts WebDrive auto-synchronization if it was interrupted.
        /// Both steps happen whether the unarchive succeeded or threw.
        /// </summary>
        internal static void performDictationUnarchive()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "performDictationUnarchive");
            try
            {
                DictUnarchiveHelper.UnarchiveDictation();
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage (e);
            } // catch            
            finally
            {
                FileListController.Instance.updateRowRelatedFunctionality();

                //Resume auto synchronization if it was interrupted
                if (WebDriveAutoSynchronizator.I.IsInterrupted)
                    WebDriveAutoSynchronizator.I.StartOrResumeSynchronization();
            } // finally
        } // performDictationUnarchive

        /// <summary>
        /// Take-over and PerformRecallFromTS share one helper and differ only in the flag: false
        /// here, true for the recall. Neither catches exceptions.
        /// </summary>
        internal static void performTakeOverDictation()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "performTakeOverDictation");
            DictUnarchiveHelper.TakeOverDictation(false);            
        }
        internal static void PerformRecallFromTS()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "PerformRecallFromTS");
            DictUnarchiveHelper.TakeOverDictation(true);            
        } // PerformRecallFromTS
              

        #endregion //DPM
        
        #region delivery

        /// <summary>
        /// Starts delivery only when DeliveryController reports that a transfer is possible.
        /// Otherwise the call does nothing and tells the user nothing.
        /// </summary>
        internal static void sendNow()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "sendNow");
            try
            {
                if (DeliveryController.IsDeliveryTransferPossible)
                {
                    DeliveryController.I.start();
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
        } // sendNow


        /// <summary>
        /// Delivers the dictations selected in the active file list by e-mail (bEmail) or FTP
        /// (bFTP). Adaptation dictations are filtered out first. The flow checks the e-mail setup
        /// and the five-per-mail limit, optionally encrypts, sends, and then optionally deletes the
        /// originals that were sent. Any early return leaves the selection untouched and restores
        /// the cursor in the finally block.
        /// </summary>
        private static void manualDeliverSelectedDictation(bool bEmail, bool bFTP)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "manualDeliverSelectedDictation", "{0}, {1}", bEmail, bFTP);
            try
            {
                FormManager.I.WLMain.Cursor = Cursors.WaitCursor;
                if (!DeliveryController.IsDeliverySubsystemAvailable)
                {
                    Trace.Log(THIS_CLASS_NAME + ".manualDeliverSelectedDictation: delivery subsystem is not available!");
                    return;
                }

                // The active grid may be a different kind of controller. In that case the cast
                // yields null and the user sees a message box instead of a delivery.
                FileListController fileListController = MainGridController.ActiveController as FileListController;

                if (fileListController == null)
                {
                    MessageBox.Show("FunctionalityHandlers.manualDeliverSelectedDictation() problem");
                    return;
                }

                // If filtering leaves no dictations, the method returns quietly, with no message.
                var selectedDictationSpecs = GetNonAdaptationDictations(fileListController.SelectedDictationFileSpecs);
                if (selectedDictationSpecs.Length == 0)
                {
                    return;
                }

                // Quick send means sending through the system's default e-mail program, in groups.
                // It applies only to e-mail with the quick-send setting on, and it needs a default
                // e-mail program registered. Without one, the user gets an error and nothing is
                // sent.
                bool bSendingIndividuallyViaDefaultEmail = bEmail && UserSettController.QuickAccess.Del_EmailUseQuickSend;
                if (bSendingIndividuallyViaDefaultEmail && string.IsNullOrEmpty(CommonRegistrySettings.CommonInstance.DefaultEmailProgramName))
                {
                    MessageBox.Show(FormManager.I.TopMostForm, CommonErrorStrings.ERROR_NO_DEFAULT_EMAIL_PROGRAM, 
                        WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // A single mail carries at most five dictations. With quick send, the user is
                // asked to confirm sending in groups; the count shown is the number of mails, for
                // example 12 dictations gives Math.Ceiling(12 / 5.0) = 3. Without quick send, more
                // than five is refused with a warning.
                if (bEmail && selectedDictationSpecs.Length > 5)
                {
                    if (bSendingIndividuallyViaDefaultEmail)
                    {
                        if (FormManager.MsgBox(string.Format(WLStrings.MESSAGE_CONFIRM_SENDING_MORE_DICTATIONS_IN_GROUPS, Math.Ceiling((double)selectedDictationSpecs.Length / 5)), 
                            WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                        {
                            return;
                        }
                    }
                    else
                    {
                        FormManager.MsgBox(WLStrings.WARNING_MAX_NUMBER_OF_DICTS_PER_EMAIL_IS_FIVE,
                            WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;;
                    }
                }

                // When the encrypt-sent-files setting is on for mail and FTP, each selected
                // dictation's properties are checked. Dictations whose property object is null
                // count as encrypted and are left alone. The scan stops at the first unencrypted
                // one and asks the user once for the whole selection.
                if ((bEmail || bFTP) && UserSettController.QuickAccess.Encr_EncryptSentByMailFtpAuth)
                {
                    IDictationProperty dictationProperty = null;
                    var encryptedDictationSpecs = new List<string>();
                    bool wereUnencryptedDictationsFound = false;
                    foreach(var dictationSpec in selectedDictationSpecs)
                    {
                        dictationProperty = DictContWrapper.getDictationPropertyObject(dictationSpec);
                        if (dictationProperty != null && !dictationProperty.Encrypted)
                        {
                            if (FormManager.MsgBox(WLStrings.MESSAGE_CONFIRM_SENDING_DICTATIONS_MANUALLY_UNENCRYPTED, 
                                WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
                            {
                                return;
                            }

                            wereUnencryptedDictationsFound = true;

                            // After confirmation, the whole selection is passed through the
                            // DS2-to-DSS conversion first. Every converted spec is then encrypted
                            // if needed, or kept as is. The conversion may return different specs,
                            // so the inner loop works on its result, not on the original array.
                            selectedDictationSpecs = ConvertHelper.convertDS2ToDSSIfNeeded(selectedDictationSpecs, true, false);

                            foreach (var dictationSpec2 in selectedDictationSpecs)
                            {
                                dictationProperty = DictContWrapper.getDictationPropertyObject(dictationSpec2);
                                if (dictationProperty != null && !dictationProperty.Encrypted)
                                {
                                    string encryptedDictationSpec = EncryptionHelper.encryptDictation(dictationSpec2);
                                    if (string.IsNullOrEmpty(encryptedDictationSpec))
                                    {
                                        // An empty result means that dictation's encryption did
                                        // not succeed. The loop stops, so the collected list ends
                                        // up shorter than the selection, and the count check below
                                        // catches this.
                                        break;
                                    }
                                    encryptedDictationSpecs.Add(encryptedDictationSpec);
                                }
                                else
                                {
                                    encryptedDictationSpecs.Add(dictationSpec2);
                                }
                            }

                            // One pass has handled every dictation, so the outer scan ends here
                            // instead of prompting again for later unencrypted files.
                            break;
                        }
                    }
                    if (wereUnencryptedDictationsFound)
                    {
                        // Sending goes ahead only if every dictation ended up with a usable spec.
                        // The encrypted specs then replace the selection, so sending and any later
                        // deletion use them. For example, with 3 selected and the second failing
                        // to encrypt, the list holds 1 entry, 1 differs from 3, an error is shown
                        // and nothing is sent.
                        if (encryptedDictationSpecs.Count == selectedDictationSpecs.Length)
                        {
                            selectedDictationSpecs = encryptedDictationSpecs.ToArray();
                        }
                        else
                        {
                            MessageBox.Show(WorklistMainClass.I.NormalMainForm, 
                                            WLStrings.MESSAGE_ERROR_DICT_FILES_WERE_NOT_SENT_ENCRYPTION_NOT_SUCCEEDED,
                                            CommonStrings.ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }
                }

                bool bResult = false;
                // Whether to delete the originals comes from a fixed setting. When the ask-first
                // setting is on, the user's Yes or No overrides that setting.
                bool bRemoveOriginalDict = UserSettController.QuickAccess.ManDel_RemoveOriginalDict;
                if (UserSettController.QuickAccess.ManDel_AskToRemoveOriginalDict)
                {
                    bRemoveOriginalDict = WLMainForm.showMsgBoxInWLThread(WLStrings.MANDEL_ASK_DELETE_ORIGINAL_DICTATIONS,
                        WLStrings.MESSAGE_TITLE_DELIVERY_GENERIC, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
                }

                List<string> successfullySentDictationSpecs = new List<string>();
                // Quick send fills a buffer and sends it whenever it reaches five or the last
                // dictation has been added. For 12 dictations the batches are 5, 5 and 2. The
                // first failed batch stops the loop. Batches already sent stay in the success
                // list, so they can still be deleted below. This path shows no completion message.
                if (bSendingIndividuallyViaDefaultEmail)
                {
                    // use QuickSendMail
                    List<string> fiveDictations = new List<string>();
                    for (int i = 0; i < selectedDictationSpecs.Length; i++)
                    {
                        fiveDictations.Add(selectedDictationSpecs[i]);
                        if (fiveDictations.Count == 5 || 
                            (i == selectedDictationSpecs.Length - 1 &&
                             fiveDictations.Count > 0))
                        {
                            bResult = DeliveryController.I.quickSendDictationsWithDefaultProgram(
                                fiveDictations.ToArray(),
                                UserSettController.QuickAccess.ManDel_MailContentsXML);
                            if (!bResult)
                            {
                                break;
                            }
                            else
                            {
                                successfullySentDictationSpecs.AddRange(fiveDictations.ToArray());
                                fiveDictations.Clear();
                            }
                        }
                    }
                }
                else
                {
                    // Each dictation is delivered on its own by the chosen channel. Failures do
                    // not stop the loop, and only successful specs are recorded.
                    foreach (string dictationSpec in selectedDictationSpecs)
                    {
                        // deliver the dictation
                        if (bEmail)
                        {
                            bResult = DeliveryController.I.manualEMailDeliverDictationIfConfigured(dictationSpec);
                        }
                        else if (bFTP)
                        {
                            bResult = DeliveryController.I.manualFTPDeliverDictationIfConfigured(dictationSpec);
                        }
                        if (bResult)
                        {
                            successfullySentDictationSpecs.Add(dictationSpec);
                        }
                    }
                    // The completion message is shown only when every dictation was delivered.
                    if (successfullySentDictationSpecs.Count == selectedDictationSpecs.Length)
                    {
                        WLMainForm.showMsgBoxInWLThread(bEmail ? WLStrings.MESSAGE_MANUAL_EMAIL_DELIVERY_DONE : WLStrings.MESSAGE_MANUAL_FTP_DELIVERY_DONE,
                            WLResourcesHelper.FORM_TITLE_APP_ROLE_SPECIFIC, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }



                // Deletion covers only the specs recorded as sent. After encryption, those are the
                // specs returned by the encryption step, not the originals the user selected.
                if (bRemoveOriginalDict)
                {
                    successfullySentDictationSpecs.ForEach(x => DictContWrapper.deleteDictation(x));
                }
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
            finally
            {
                FormManager.I.WLMain.Cursor = Cursors.Default;
            } // finally
        } // manualDeliverSelectedDictation

        /// <summary>
        /// Runs e-mail delivery for the selection, then gives focus back to the main form. Focus is
        /// skipped if the call throws, and the error is reported here instead.
        /// </summary>
        internal static void manualEMailDictationIfPossible()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "manualEMailDictationIfPossible");
            try
            {
                manualDeliverSelectedDictation(true, false);
                MainForm.Focus();
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
        } // manualEMailDictationIfPossible

        /// <summary>
        /// Runs FTP delivery for the selection. Unlike the e-mail variant, it does not refocus the
        /// main form afterwards.
        /// </summary>
        internal static void manualFTPDictationIfPossible()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "manualFTPDictationIfPossible");
            try
            {
                manualDeliverSelectedDictation(false, true);
            }
            catch (Exception e)
            {
                ErrorHelper.ShowErrorMessage(e);
            } // catch
        } // manualFTPDictationIfPossible
        #endregion //delivery               

        #region dictation playback/recording
        #region dictation playback/recording adaptation
        /// <summary>
        /// Adaptive playback hotkeys carry their step in the functionality ID itself. Any ID that
        /// is not an AdaptivePlaybackHotkeyableFunctionalityID is ignored.
        /// </summary>
        internal static void prAdaptivePB(FunctionalityID funcID)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prAdaptivePB");
            AdaptivePlaybackHotkeyableFunctionalityID adaptfunctionality = (funcID as AdaptivePlaybackHotkeyableFunctionalityID);
            if (adaptfunctionality != null)
            {
                PlayRecController.I.doAdaptivePB(adaptfunctionality.ChangeBy);
            }
        } // prAdaptivePB
        #endregion //dictation playback/recording adaptation

        /// <summary>
        /// This and the following playback and recording handlers each log a trace entry and
        /// forward to the PlayRecController method of the same name. Any state checks or exceptions
        /// belong to that controller.
        /// </summary>
        internal static void prRecStopDictToggle()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prRecStopDictToggle");
            PlayRecController.I.prRecStopDictToggle();
        } // prRecStopDictToggle

        internal static void prRecStopSpecInstrToggle()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prRecStopSpecInstrToggle");
            PlayRecController.I.prRecStopSpecInstrToggle();
        } // prRecStopSpecInstrToggle

        internal static void prRecStopSpokenInstrToggle()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prRecStopSpokenInstrToggle");
            PlayRecController.I.prRecStopSpokenInstrToggle();
        } // prRecStopSpokenInstrToggle

        internal static void prGoToPrevSpokenInstr()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prGoToPrevSpokenInstr");
            PlayRecController.I.prGoToPrevSpokenInstr();
        } // prGoToPrevSpokenInstr

        internal static void prGoToNextSpokenInstr()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prGoToNextSpokenInstr");
            PlayRecController.I.prGoToNextSpokenInstr();
        } // prGoToNextSpokenInstr

        /// <summary>
        /// Stop, play, fast-forward and rewind map directly onto the controller's transport
        /// commands.
        /// </summary>
        internal static void prStop()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prStop");
            PlayRecController.I.prStop();
        } // prStop


        internal static void prPlay()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prPlay");
            PlayRecController.I.prPlay();
        } // prPlay


        internal static void prFFWD()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prFFWD");
            PlayRecController.I.prFFWD();
        } // prFFWD

        internal static void prRew()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prRew");
            PlayRecController.I.prRew();
        } // prRew

        internal static void prInsOverwriteToggle()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prInsOverwriteToggle");
            PlayRecController.I.prInsOverwriteToggle();
        } // prInsOverwriteToggle

        internal static void prFinish()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prFinish");
            PlayRecController.I.prFinish();
        } // prFinish

        internal static void prSuspend()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prSuspend");
            PlayRecController.I.prSuspend();
        } // prSuspend

        internal static void prCancel()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prCancel");
            PlayRecController.I.prCancel();
        } // prCancel

        internal static void prGoToBeginningOfDict()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prGoToBeginningOfDict");
            PlayRecController.I.prGoToBeginningOfDict();
        } // prGoToBeginningOfDict

        internal static void prGoToEndOfDict()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prGoToEndOfDict");
            PlayRecController.I.prGoToEndOfDict();
        } // prGoToEndOfDict
        
        /// <summary>
        /// The selection mark, delete and undo handlers act on whatever selection the controller
        /// currently holds. This layer only relays the request.
        /// </summary>
        internal static void prMarkBeginningOfSelection()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prMarkBeginningOfSelection");
            PlayRecController.I.prMarkBeginningOfSelection();
        } // prMarkBeginningOfSelection

        internal static void prMarkEndOfSelection()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prMarkEndOfSelection");
            PlayRecController.I.prMarkEndOfSelection();
        } // prMarkEndOfSelection

        internal static void prMarkUndoMark()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prMarkUndoMark");
            PlayRecController.I.prMarkUndoMark();
        } // prMarkUndoMark

        internal static void prDeleteMarkedSelection()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prDeleteMarkedSelection");
            PlayRecController.I.prDeleteMarkedSelection();
        } // prDeleteMarkedSelection

        internal static void prUndoDeleteSelection()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prUndoDeleteSelection");
            PlayRecController.I.prUndoDeleteSelection();
        } // prUndoDeleteSelection

        internal static void prStartNewSequence()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prStartNewSequence");
            PlayRecController.I.prStartNewSequence();
        } // prStartNewSequence

        internal static void prCreateNewIndexMarker()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "prCreateNewIndexMarker");
            PlayRecController.I.prCreateNewIndexMarker();
        } // prCreateNewIndexMarker

        /// <summary>
        /// Hotkey IDs of type AudioFeatureHotkeyableFunctionalityID say which audio property to
        /// change and by how much. Speed, tone, playback volume and recording volume go to their
        /// own adjust methods with ChangeBy. Any other function type, or an ID of another class,
        /// does nothing.
        /// </summary>
        internal static void adjustAudioFeature(FunctionalityID funcID)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "adjustAudioFeature");
            AudioFeatureHotkeyableFunctionalityID adjfunctionality = (funcID as AudioFeatureHotkeyableFunctionalityID);
            if (adjfunctionality != null)
            {
                switch (adjfunctionality.FunctionType)
                {
                    case enFunctionalityType.Speed:
                        PlayRecController.I.adjustSpeed(adjfunctionality.ChangeBy);
                        break;
                    case enFunctionalityType.Tone:
                        PlayRecController.I.adjustTone(adjfunctionality.ChangeBy);
                        break;
                    case enFunctionalityType.Volume:
                        PlayRecController.I.adjustVolume(adjfunctionality.ChangeBy);
                        break;
                    case enFunctionalityType.RecordingVolume:
                        PlayRecController.I.adjustRecordingVolume(adjfunctionality.ChangeBy);
                        break;
                    default:
                        // do nothing
                        break;
                } // switch
            } // if
        } // adjustAudioFeature

        #endregion //dictation playback/recording   
                     
        #region WebDrive module

        /// <summary>
        /// Opens the SpeechLive configuration wizard in its normal, not-from-new-user-wizard mode.
        /// </summary>
        internal static void StartWebDrive()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "StartWebDrive");
            
            ShowSpeechLiveWizard();
        }

        /// <summary>
        /// Shows the SpeechLive configuration wizard and applies what it produces. When opened from
        /// the new-user wizard, the license login name and password are passed in, with the
        /// password encrypted before it reaches the view model. The user role is Author or
        /// Secretary according to RoleInfo.IsAuthor. The view model is created with the current
        /// thread's dispatcher and disposed when the using block ends.
        /// </summary>
        internal static void ShowSpeechLiveWizard(bool openedFromNewUserWizard = false)
        {
            Trace.LogEnter(THIS_CLASS_NAME, "ShowSpeechLiveWizard");

            string name = null;
            string encPasswd = null;

            if (openedFromNewUserWizard)
            {
                Tuple<string, string> rt_credentials = GetLicenseLoginCredentials();
                name = rt_credentials.Item1;
                encPasswd = Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString(rt_credentials.Item2);
            }

            using (var WizardVM = new SpExec.WebDrive.Client.Activation.ViewModels.ConfigurationWizardVM(
                RoleInfo.IsAuthor ? SpExec.WebDrive.Client.WebDriveServer.UserRole.Author : SpExec.WebDrive.Client.WebDriveServer.UserRole.Secretary,
                name, encPasswd, Dispatcher.CurrentDispatcher))
            {
                if (openedFromNewUserWizard)
                {
                    // Only in the new-user flow does the wizard get a way to ask for the
                    // SpeechLive account ID already logged in through licensing.
                    WizardVM.GetLoggedInUsersAccountID += () => Licensing.LicenseChecker.I.LoggedInSpeechLiveAccountID;
                }
                // ShowDialog is modal, owned by the topmost form. Execution continues only after
                // the wizard closes.
                new SpExec.WebDrive.Client.Activation.Windows.WndConfigurationWizard(WizardVM).ShowDialog(FormManager.I.TopMostForm.Handle);

                SpExec.WebDrive.Client.Activation.ClientSettings.DSAPPSETTINGS settings = WizardVM.WebDriveSettings;
                SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController wdController = ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController>();

                // If the wizard yields no settings, nothing is applied. When settings exist, the
                // order below matters: settings are loaded first, then client state is updated,
                // the offline sync view is registered, and the upload queue is initialized with
                // the local cache repository. Only after that are the toolbar tools and folder
                // tree rebuilt and the client taken online.
                if (settings != null)
                {
                    try
                    {
                        wdController.LoadSettings(settings);
                        ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientState.ClientStateController>().UpdateClientState(false);
                        ObjectFactory.RegisterInstance<SpExec.WebDrive.Client.Interfaces.IWebDriveViewBase>(new WebDrive.Views.OfflineSRSyncView());
                        WebDrive.UploadQueue.WebDriveQueueUploader.I.Initialize(ObjectFactory.GetInstance<ILocalCacheRepository>());
                        WebDriveFunctionality.I.UpdateSendToTSToolbarTool();
                        WebDriveFunctionality.I.UpdateSendToSpeechLiveSRToolbarTool();
                        FolderTreeController.rebuildWebDriveTree();

                        GoOnline();
                    }
                    finally
                    {
                        // The upload queue is restarted if needed even when one of the steps above
                        // throws. The exception itself still propagates to the caller.
                        WebDrive.UploadQueue.WebDriveQueueUploader.I.RestartUploadQueueIfNeeded();
                    }
                }
            }
        }

        /// <summary>
        /// Passes the settings dialog to ApplyNewWebDriveSettings as a delegate instead of opening
        /// it here. The dialog runs only when that method invokes the delegate, owned by the main
        /// Worklist window.
        /// </summary>
        internal static void ShowWebDriveSettings()
        {
            Trace.LogEnter(THIS_CLASS_NAME, "ShowWebDriveSettings");
            ApplyNewWebDriveSettings(
                        () => ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController>().ShowSettingsDialog(FormManager.I.WLMain.Handle)
                    );
        }
        #endregion
    } // FunctionalityHandlers
} // Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement
