/*
 * Handles the events raised while a new dictation is recorded, and provides the entry points for
 * processing an existing one. The handlers set static flags shared across this partial class, such
 * as canceled, suspended and priority-clicked; later steps read these flags, for example when
 * saving properties or computing DictationFinishedAfterClick. Finish and suspend both validate
 * pending property changes first, then save audio-related properties to the temporary dictation
 * XML. Barcode scans write the scanned value into custom dictation properties in one of three
 * ways: through a confirmation dialog, silently into the next eligible property, or into
 * DPMBarcode. Processing an existing dictation is guarded by IsDictationRunning, which is cleared
 * even when the inner processing throws.
 */
#region Using directives

using System;
using System.Collections.Specialized;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Common.Property;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using Zentevik.GALNENIA.SpeechExec.Recognition;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI;
using Zentevik.GALNENIA.SpeechExec.Recorder.Core;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.UICommon;
using Zentevik.GALNENIA.SpeechExec.UICommon.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.WebDrive.Client;

using SpeechExec.Analytics;

#endregion

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
    public static partial class WorkflowManager
    {
        #region new dictation

        /// <summary>
        /// Loads the property object for the given XML spec and does nothing if none is returned.
        /// Otherwise it saves the special instruction (only when a recorder is supplied), adjusts
        /// the priority, clears the SELive error fields, and writes the properties.
        /// </summary>
        private static void saveAudioRelatedDictationProperties(string sDictXMLFileSpec, SpeechExecDictation playerRecorder)
        {
            Trace.LogEnter("WorkflowManager", "saveAudioRelatedDictationProperties", "{0}", sDictXMLFileSpec);
            // save audio related properties to dictation xml document
            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictXMLFileSpec);
            if (dict != null)
            {
                if (playerRecorder != null)
                {
                    saveSpecialInstructionInfo(dict, playerRecorder.SpecialInstruction);
                }

                // For a new dictation, the priority is forced to 8 whenever the priority button
                // was clicked, even if it was already higher. For an existing dictation it is only
                // raised: priority 3 becomes 8, while priority 9 stays 9.
                if (m_bNewDictPriorityClicked || (m_bExistingDictPriorityClicked && (dict.Priority < 8)))
                {
                    dict.Priority = 8;
                }

                dict.SELiveLastDictationErrorCode = 0;
                dict.SELiveLastDictationErrorText = "";
                // A failed save is logged and swallowed, so the finish or suspend handler that
                // called this still completes.
                try
                {
                    dict.SaveDictationProperties();
                }
                catch (Exception exc)
                {
                    Trace.LogError(exc);
                }
            }
        }

        /// <summary>
        /// The special instruction is written only when it reports that it was modified; an
        /// unchanged one causes no write.
        /// </summary>
        private static void saveSpecialInstructionInfo(IDictationProperty dict, ISpecialInstruction specInstrInfo)
        {
            Trace.LogEnter("WorkflowManager", "saveSpecialInstructionInfo");

            if (specInstrInfo.FileModified)
                specInstrInfo.Save();
        }

        /// <summary>
        /// Cancel clears e.Cancel so the dialog may close, and marks the new dictation as canceled.
        /// OK runs required-property validation, which can set e.Cancel to keep the dialog open;
        /// the canceled flag is cleared only if validation passes. Any other button leaves the
        /// flags unchanged.
        /// </summary>
        private static void onNewDictBeginPropDlgButtonClick(DictPropDialogButtonPressedEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictBeginPropDlgButtonClick");

            if (e.PressedButton == enDictPropDialogPressedButtonEnum.eDictPropDialogPressedButtonCancel)
            {
                e.Cancel = false;
                m_bNewDictCanceled = true;
            }
            else if (e.PressedButton == enDictPropDialogPressedButtonEnum.eDictPropDialogPressedButtonOk)
            {
                FunctionalityHandlers.validateRequiredDictPropsInDialog(e);			 
                if ( e.Cancel == false)
                    m_bNewDictCanceled = false;
            }
        }

        /// <summary>
        /// The end dialog only checks required properties; unlike the begin dialog, it changes no
        /// workflow flag.
        /// </summary>
        private static void onNewDictEndPropDlgButtonClick(DictPropDialogButtonPressedEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictEndPropDlgButtonClick");
            FunctionalityHandlers.validateRequiredDictPropsInDialog(e);
        }

        /// <summary>
        /// Without a recorder, the confirmation is asked with true; otherwise the recorder's
        /// SimplePlayer value is passed. The close is blocked unless the dialog returns Yes.
        /// </summary>
        private static void onNewDictCloseClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictCloseClicked");

            bool bConfirmCancelIfNotSimplePlayer = true;
            if (e.PlayerRecorder != null)
            {
                bConfirmCancelIfNotSimplePlayer = e.PlayerRecorder.SimplePlayer;
            }

            e.Cancel = (DisplayCancelConfirmationDialog(bConfirmCancelIfNotSimplePlayer) != (int)System.Windows.Forms.DialogResult.Yes);
        }

        /// <summary>
        /// Finishing requires both property validation and the finish confirmation to let it
        /// proceed. Only then is the dictation marked as neither canceled nor suspended and its
        /// properties saved.
        /// </summary>
        private static void onNewDictFinishClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictFinishClicked");

            // A true result from ValidateDictationPropertyChanges cancels the finish, so nothing
            // is flagged or saved.
            if (PlayRecController.I.ValidateDictationPropertyChanges())
            {
                e.Cancel = true;
                return;
            }

            // A true result from the confirmation dialog returns early, leaving the flags
            // untouched and skipping the save.
            if (DisplayFinishConfirmationDialog(e, true, true, true))
                return;

            m_bNewDictCanceled = false;
            m_bNewDictSuspended = false;

            saveAudioRelatedDictationProperties(m_sTmpDictXMLFullFileSpec, e.PlayerRecorder);
        }

        /// <summary>
        /// Same path as finish, but with no confirmation dialog, and the dictation is marked as
        /// suspended.
        /// </summary>
        private static void onNewDictSuspendClicked(PlayRecCancelEventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictSuspendClicked");

            if (PlayRecController.I.ValidateDictationPropertyChanges())
            {
                e.Cancel = true;
                return;
            }

            m_bNewDictCanceled = false;
            m_bNewDictSuspended = true;

            saveAudioRelatedDictationProperties(m_sTmpDictXMLFullFileSpec, e.PlayerRecorder);
        }

        /// <summary>
        /// The properties button for a new dictation reuses the existing-dictation handler.
        /// </summary>
        private static void onNewDictDictPropertyClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictDictPropertyClicked");

            onProcExistingDictPropertyClicked(sender, e);
        }
        /// <summary>
        /// Only records the click; the priority itself is applied later, when the audio-related
        /// properties are saved.
        /// </summary>
        private static void onNewDictPriorityClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onNewDictPriorityClicked");

            m_bNewDictPriorityClicked = true;
        }

        /// <summary>
        /// Only records the click; on save the priority is raised to 8 but never lowered.
        /// </summary>
        private static void onProcExistingDictPriorityClicked(object sender, EventArgs e)
        {
            Trace.LogEnter("WorkflowManager", "onProcExistingDictPriorityClicked");

            m_bExistingDictPriorityClicked = true;
        }

        /// <summary>
        /// Works on the temporary dictation's property object, looked up by its path without the
        /// extension.
        /// </summary>
        private static void onNewBarcodeScanned(BarcodeScanArgs arg)
        { 
            Trace.LogEnter("WorkflowManager", "onNewBarcodeScanned");

            IDictationProperty dict =
                DictContWrapper.getDictationPropertyObject(DirectoryHelper.getFullFileNameWithoutExtension(m_sTmpDictXMLFullFileSpec));

            if (arg.EventTriggeredScan)
            {
                if (arg.ConfirmScan)
                {
                    // Builds one property per scan-to ID, with editability chosen by role (author
                    // or transcriptionist). Only the first ID can receive the barcode, and only if
                    // it is editable. With IDs A and B: if A is editable, A gets the barcode and B
                    // gets an empty value; if A is not editable, both are empty, because the
                    // collection is no longer empty when B is checked.
                    PropertyColl properties = new PropertyColl();
                    // Keeps the scan-to order, which is passed to getAsOrderedCollection to order
                    // the dialog's properties.
                    StringCollection scanToPropertyIDs = new StringCollection();

                    scanToPropertyIDs.AddRange(arg.ScanToPropertyIDs);

                    foreach (string sDictPropertyID in arg.ScanToPropertyIDs)
                    {
                        IDictationPropertyInformation dictPropInfo = DictContWrapper.getDictationPropertyInfoObject(sDictPropertyID);

                        Common.Property.Property prop = new Common.Property.Property(sDictPropertyID, dictPropInfo.DisplayName, dictPropInfo.Type);
                        prop.Editable = RoleInfo.IsAuthor ? dictPropInfo.EditableByAuthor : dictPropInfo.EditableByTranscriptionist;

                        if (properties.Count == 0 && prop.Editable)
                            prop.Value = arg.ScannedBarcode;
                        else
                            prop.Value = "";

                        properties.Add(prop.Clone());
                    }

                    // An empty ID list shows no dialog.
                    if (properties.Count == 0) return;

                    using (FrmBarcodePropertyList frm = new FrmBarcodePropertyList())
                    {
                        frm.TopMost = true;
                        frm.Properties = properties.getAsOrderedCollection(PropertyCollectionSortType.PriorityAscending, scanToPropertyIDs);

                        if (frm.ShowDialog(FormManager.I.TopMostForm) == System.Windows.Forms.DialogResult.OK)
                        {
                            foreach (Common.Property.Property prop in frm.Properties)
                            {
                                // Only non-empty string properties are written. An exception on
                                // one property is ignored so the rest are still applied. The
                                // properties are saved once, and only after OK.
                                if (prop.Type == enBasicTypes.eString && !String.IsNullOrEmpty(prop.Value))
                                {
                                    try
                                    {
                                        dict.SetCustomProperty(prop.UniqueID, prop.Value);
                                        PlayRecController.I.ChangeCustomDictationProperties(prop.UniqueID, prop.Value);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }

                            dict.SaveDictationProperties();
                        }
                    }
                }
                else
                {
                    // m_collScannedPropertyIDs remembers IDs already filled, so successive scans
                    // fill the next eligible property in list order. With A and B both editable,
                    // the first scan fills A, the second fills B, and a third changes nothing.
                    foreach (string sDictPropertyID in arg.ScanToPropertyIDs)
                    {
                        if (m_collScannedPropertyIDs.Contains(sDictPropertyID)) continue;

                        IDictationPropertyInformation dictPropInfo = DictContWrapper.getDictationPropertyInfoObject(sDictPropertyID);

                        if ((dictPropInfo.EditableByAuthor && RoleInfo.IsAuthor) || (dictPropInfo.EditableByTranscriptionist && RoleInfo.IsTranscriptionist))
                        {
                            m_collScannedPropertyIDs.Add(sDictPropertyID);

                            dict.SetCustomProperty(sDictPropertyID, arg.ScannedBarcode);
                            PlayRecController.I.ChangeCustomDictationProperties(sDictPropertyID, arg.ScannedBarcode);
                            dict.SaveDictationProperties();
                            PlayRecController.I.setStatusLabel(dictPropInfo.DisplayName + @" - " + arg.ScannedBarcode);

                            // Stops after one property, so each scan fills at most one property.
                            break;
                        }
                    }
                }
            }
            else
            {
                // A scan not triggered by an event always targets DPMBarcode. There is no Contains
                // check here, so each such scan overwrites the previous value.
                IDictationPropertyInformation dictPropInfo = DictContWrapper.getDictationPropertyInfoObject("DPMBarcode");

                if ((dictPropInfo.EditableByAuthor && RoleInfo.IsAuthor) || (dictPropInfo.EditableByTranscriptionist && RoleInfo.IsTranscriptionist))
                {
                    m_collScannedPropertyIDs.Add("DPMBarcode");

                    dict.SetCustomProperty("DPMBarcode", arg.ScannedBarcode);
                    PlayRecController.I.ChangeCustomDictationProperties("DPMBarcode", arg.ScannedBarcode);
                    dict.SaveDictationProperties();
                    PlayRecController.I.setStatusLabel(dictPropInfo.DisplayName + @" - " + arg.ScannedBarcode);
                }
            }
        }

        #endregion new dictation

        #region existing dictation

        /// <summary>
        /// True only when the pre-process dialog was not canceled, and processing was neither
        /// canceled nor suspended.
        /// </summary>
        internal static bool DictationFinishedAfterClick
        {
            get { return ((m_bPreProcExistingDialogCanceled == false) && (m_bProcExistingCanceled  == false) && (m_bProcExistingSuspended == false)); } 
        }

        /// <summary>
        /// Dictating passes true for bDictating and forwards the waiting-list origin.
        /// </summary>
        internal static void dictateExistingDictation(string sDictFileSpec, IDictationProperty dictPropObj, bool startedFromWaitingList,
            bool synchronizeFromSpeechDrive)
        {
            Trace.LogEnter("WorkflowManager", "dictateExistingDictation", "{0}, {1}", sDictFileSpec, startedFromWaitingList);

            processExistingDictation(sDictFileSpec, true, dictPropObj, startedFromWaitingList, synchronizeFromSpeechDrive);
        }

        /// <summary>
        /// Transcribing passes false for bDictating and always reports that the dictation was not
        /// started from the waiting list.
        /// </summary>
        internal static void transcribeExistingDictation(string sDictFileSpec, IDictationProperty dictPropObj, bool synchronizeFromSpeechDrive)
        {
            Trace.LogEnter("WorkflowManager", "transcribeExistingDictation", "{0}", sDictFileSpec);

            processExistingDictation(sDictFileSpec, false, dictPropObj, false, synchronizeFromSpeechDrive);
        }

        internal static void CheckDictationIdentifier(IDictationProperty dictProp)
        {
            Trace.LogEnter("WorkflowManager", "CheckDictationIdentifier");

            //DictationId is introduced in SEP12.0, where as some of the dictations processed in previous versions(V11.0) 
            //(or) dictations which are added external are not having DictationId. In those scenarios, we will create one 
            //GUID and store it as a part of dictation, so that workflow works.
            if ((dictProp.DictationId == null) || (dictProp.DictationId == ""))
            {
                // Only sets the value on the object; this method makes no save call.
                dictProp.DictationId = Guid.NewGuid().ToString();
            }
        }

        /// <summary>
        /// A call made while another dictation is running returns immediately, with no work done
        /// and no message shown.
        /// </summary>
        private static void processExistingDictation(string sDictFileSpec, bool bDictating, IDictationProperty startingDictPropObj,
            bool startedFromWaitingList, bool synchronizeFromSpeechDrive)
        {
            Trace.LogEnter("WorkflowManager", "processExistingDictation", "{0}, {1}, {2}", sDictFileSpec, bDictating, startedFromWaitingList);
            if (IsDictationRunning)
                return;

            try
            {
                IsDictationRunning = true;
                processExistingDictationInner(sDictFileSpec, bDictating, startingDictPropObj, startedFromWaitingList, synchronizeFromSpeechDrive);
            }
            finally
            {
                // Clearing the flag in finally means an exception in the inner processing does not
                // leave every later call returning early.
                IsDictationRunning = false;
            }
        }
        #endregion existing dictation
    }
}
