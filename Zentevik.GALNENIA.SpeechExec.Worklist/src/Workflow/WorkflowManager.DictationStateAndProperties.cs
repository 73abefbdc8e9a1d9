/*
 * Workflow helpers for dictation files: reading and changing dictation state, testing whether a
 * dictation can be processed, building file names and backup copies, creating a new dictation XML,
 * and deciding when the property dialog must be shown. The three setDictationState overloads all
 * end in the six-argument version, which loads or reuses an IDictationProperty, records the old
 * state and last user, and saves the new values. The string overload of isDictationProcessable
 * loads the property object and passes it to the IDictationProperty overload.
 * needToDisplayDictPropDlg reads a per-state user setting and, when that setting is off or
 * missing, falls back to hasUnfilledMandatoryProperty. GetFinalDictationState reads the
 * class-level _lastDictFinishOption, so its result depends on the last finish option recorded in
 * the class.
 */
using System;
using System.IO;
using System.Windows.Forms;

using Zentevik.GALNENIA.SpeechExec.Common;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.Constants.RegistryConstans;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;

using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Shared;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;

using Zentevik.GALNENIA.SpeechExec.UICommon.Enums;

using Zentevik.GALNENIA.SpeechExec.DictController;

using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Workflow;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.Dialogs;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.DictCustProps.Faccess;
using Zentevik.GALNENIA.SpeechExec.DictSrHeaders;
using Zentevik.GALNENIA.SpeechExec.DictPropUI;
using SpExec.WebDrive.Client;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Workflow
{
	public static partial class WorkflowManager
	{
        #region ---------------- Methods ----------------

        /// <summary>
        /// Turns the value of custom property sPropertyID into text, cleans it for use as a folder
        /// name and appends it to sBaseFolder; for example an ENUM value whose text is "Cardiology"
        /// under "C:\Dict" gives "C:\Dict\Cardiology". Any exception while reading or converting
        /// the property returns sBaseFolder unchanged. If the combined folder is not writable,
        /// sBaseFolder is returned instead. When the caller keeps created folders, matching
        /// folder-tree nodes are refreshed so the new subfolder shows up.
        /// </summary>
        static private string getPropertyBasedSubFolderPath(string sBaseFolder, IDictationProperty dict, string sPropertyID, bool bKeepCreatedSubFolder)
        {
            Trace.LogEnter("WorkflowManager", "getPropertyBasedSubFolderPath", "{0}, {1}, {2}", sBaseFolder, sPropertyID, bKeepCreatedSubFolder);
            // calculate file name based on pattern
            string sNewBaseFolder = "";
            object objValue = null;

            string sValue = "";
            try
            {
                // The value comes back through the ref argument; when it stays null no case below
                // runs and sValue remains the empty string it started with.
                dict.GetCustomProperty(sPropertyID, ref objValue);
                if (objValue != null)
                {
                    IDictationPropertyInformation propInfo = DictContWrapper.getDictationPropertyInfoObject(sPropertyID);
                    switch (propInfo.Type)
                    {
                        case enBasicTypes.ENUM:
                            // ENUM values are held as an int index and shown by their enum text; a
                            // stored value that is not a boxed int fails the cast, and the outer
                            // catch then returns the base folder.
                            sValue = DictContWrapper.getEnumText(sPropertyID, (int)objValue);
                            break;
                        case enBasicTypes.MULTIENUM:
                            // For a multi-select value only the first selected text names the
                            // folder; an empty or null first entry leaves sValue empty.
                            string[] parts = DictContWrapper.getMultiEnumTextArray(sPropertyID, objValue.ToString());
                            if ((parts.Length > 0) && (parts[0] != null) && (parts[0] != ""))
                            {
                                sValue = parts[0];
                            }
                            break;
                        case enBasicTypes.NUMBER:
                            try
                            {
                                // Numbers pass through int.Parse and invariant formatting, so
                                // "007" becomes "7"; a value that does not parse leaves sValue
                                // empty and the method carries on instead of falling back to the
                                // base folder.
                                sValue = int.Parse(objValue.ToString()).ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            catch
                            {
                                // error converting number
                            }
                            break;
                        default:
                            // Any other type uses its string form with surrounding whitespace
                            // trimmed.
                            sValue = objValue.ToString().Trim();
                            break;
                    }
                }
            }
            catch
            {
                // Failures while reading the property never reach the directory steps, so no
                // folder is touched in that case.
                return sBaseFolder;
            }

            // Step 2.2.3.1.3a + Step 3.3.2.1.3 (creating sub directories)
            sValue = StringHelper.cleanFileNameString(sValue);
            sNewBaseFolder = Path.Combine(sBaseFolder, sValue);

            // The returned path is treated as a folder this call may remove later; an empty result
            // means there is nothing to clean up.
            string sCreatedSubdir = DirectoryHelper.GetFirstNonExistingSubfolderPath(sNewBaseFolder);
            // Writability is tested before the cleanup below, while the folder path still exists.
            bool bResult = DirectoryHelper.directoryWritable(sNewBaseFolder);
            // When the caller does not keep created folders, the folder is removed recursively
            // after the test; a failed delete is ignored and the folder stays.
            if (!string.IsNullOrEmpty(sCreatedSubdir) && !bKeepCreatedSubFolder)
            {
                try
                {
                    DirectoryHelper.deleteDirectoryRecursive(sCreatedSubdir);
                }
                catch
                {
                    // in any case, leave the newly created subdir
                }
            }
            // A non-writable target drops the property subfolder and falls back to the base
            // folder, even if a folder was kept.
            if (!bResult)
            {
                // if not writable (eg.: no more disk space available):
                // abort the createSubDirFromPattern() method and use the base directory instead
                sNewBaseFolder = sBaseFolder;
            }
            else if (!string.IsNullOrEmpty(sCreatedSubdir) && bKeepCreatedSubFolder)
            {
                // in this case, we need to scan all folders for new subitems
                // since Windows doesn't refresh the view after a non-FileExplorer folder creation.

                FolderItem[] rootItems = UserSettController.I.getFolderItems();
                // Only root folder items whose tree node is a PhysFolderNode are checked; other
                // node types are skipped by the as-cast.
                foreach (FolderItem rootItem in rootItems)
                {
                    object  nodeObj = FolderTreeController.getNode(rootItem.ID);
                    PhysFolderNode physfoldernode = (nodeObj as PhysFolderNode);
                    // Matching is on the base folder, the parent of the new subfolder, so the node
                    // that should now list the new child is the one refreshed.
                    if ((physfoldernode != null) && DirectoryHelper.dirCompareByPath(physfoldernode.FolderPath, sBaseFolder))
                    {
                        physfoldernode.refreshInfo();
                    }
                }
            }

            return sNewBaseFolder;
        }

        /// <summary>
        /// Only DR_FINISH and EP_FINISH count as finished here; other finish states such as
        /// DR_SR_FINISH return false.
        /// </summary>
        static private bool isStateInFinish(enDictationState state)
        {
            Trace.LogEnter("WorkflowManager", "isStateInFinish");
            return ((state == enDictationState.DR_FINISH) || (state == enDictationState.EP_FINISH));
        }


        static internal bool isStateInProgress(enDictationState state)
        {
            Trace.LogEnter("WorkflowManager", "isStateInProgress");
            // Delegates wholly to the DictController utility, so the set of in-progress states is
            // defined there and not in this class.
            return Zentevik.GALNENIA.SpeechExec.DictController.Utilities.isDictationInProgress(state);
        }


        static internal bool isStateInSuspended(enDictationState state)
        {
            Trace.LogEnter("WorkflowManager", "isStateInSuspended");
            // Exactly three suspend states return true: author suspend, transcription suspend and
            // SR transcription suspend.
            switch (state)
            {
                case enDictationState.DR_SUSPEND:
                case enDictationState.EP_SUSPEND:
                case enDictationState.EP_SR_SUSPEND:
                    return true;
                default:
                    return false;
            }
        }

        // Spec.: 41. a) 1
        static internal bool isDictationProcessable(DSFILELIST.DICTATIONRow dictRow)
        {
            // A row is processable only when it exists, is not locked, its file is accessible and
            // the workflow action is neither None_CannotFile nor None_DictationUsedBySomeoneElse;
            // the checks run cheapest first and stop at the first failure.
            Trace.LogEnter("WorkflowManager", "isDictationProcessable");
            if (dictRow == null) return (false);

            if (dictRow.LOCKED) return (false);

            if (!DictContWrapper.DictFileMan.CanAccess(dictRow.FILESPEC)) return (false);

            WorkflowDetails workflowDetails = WorkflowHelper.GetWorkflowDetails(dictRow);
            return (workflowDetails.Action != WorkflowAction.None_CannotFile) && (workflowDetails.Action != WorkflowAction.None_DictationUsedBySomeoneElse); 
        }


        // Spec.: 41. a) 1
        static internal bool isDictationProcessable(IDictationProperty _dict, bool isInUploadQueue = false)
        {
            Trace.LogEnter("WorkflowManager", "isDictationProcessable");
            if (_dict == null) return (false); 
            
            // A dictation waiting in the upload queue may be locked and still count as
            // processable; outside the queue a lock always rejects it.
            if (_dict.Locked && !isInUploadQueue) return (false);
            var webDriveUtility = ObjectFactory.GetInstance<WebDriveUtility>();
            // A WebDrive dictation with no audio file name yet is judged by its XML file; every
            // other case checks access to the audio file name.
            if (string.IsNullOrEmpty(_dict.DictationFileName) && webDriveUtility.IsWebDrivePath(_dict.XMLFileName))
            {
                if (!DictContWrapper.DictFileMan.CanAccess(_dict.XMLFileName)) return (false);
            }
            else
            {
                if (!DictContWrapper.DictFileMan.CanAccess(_dict.DictationFileName)) return (false);
            }
            // The workflow decision runs only after the access checks pass, so inaccessible files
            // never reach WorkflowHelper.
            WorkflowDetails workflowDetails = WorkflowHelper.GetWorkflowDetails(_dict);
            return (workflowDetails.Action != WorkflowAction.None_CannotFile) && (workflowDetails.Action != WorkflowAction.None_DictationUsedBySomeoneElse);
        }


        // Spec.: 41. a) 1
        static internal bool isDictationProcessable(string sDictFileSpec, out IDictationProperty dictPropObj)
        {
            Trace.LogEnter("WorkflowManager", "isDictationProcessable", "{0}", sDictFileSpec);
            // The out argument is null only when the file itself cannot be accessed.
            if (!DictContWrapper.DictFileMan.CanAccess(sDictFileSpec))
            {
                dictPropObj = null;
                return (false);
            }

            IDictationProperty objDictPropObj = DictContWrapper.getDictationPropertyObject(sDictFileSpec);

            // The loaded property object is handed back even when the later checks return false,
            // so callers can reuse it without reloading.
            dictPropObj = objDictPropObj;
            return (isDictationProcessable(objDictPropObj));
        }


        //************************
        // Step 2.1.4, 3.3.2.2.2
        //************************
        static private FileOpThreadParam createBackupCopies(string[] arrDownloadedFiles, string progressDlgText)
        {
            Trace.LogEnter("WorkflowManager", "createBackupCopies", "{0}", progressDlgText);

            // A default result is returned unchanged when the backup path is empty, backup on
            // finish is off, or the copy throws.
            FileOpThreadParam fwrResult = new FileOpThreadParam();

            string sTargetDir = UserSettController.QuickAccess.USER_BACKUP_PATH;
            // Both a non-empty backup path and the backup-on-finish setting are required before
            // any copying starts.
            if ((sTargetDir != "") && (UserSettController.QuickAccess.Dict_BackupWhenDictFinished))
            {
                try
                {
                    // The backup folder is created before copying so a first backup into a missing
                    // folder can still succeed.
                    DirectoryHelper.createDirectory(sTargetDir);
                    fwrResult = DictCopyHelper.copyDictations(sTargetDir, arrDownloadedFiles, false, true, progressDlgText);
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    // Copy errors are logged and shown to the user but never rethrown, so the
                    // workflow step that asked for the backup continues.
                    ErrorHelper.ShowErrorMessage(ex);
                }
            }

            return fwrResult;
        }

        //*******************
        // Step 2.3.1 h.v)
        //*******************
        static internal string createSpecInstrFileNameFromDictFileName(string sDictFileSpec)
        {
            Trace.LogEnter("WorkflowManager", "createSpecInstrFileNameFromDictFileName", "{0}", sDictFileSpec);
            // Inserts "i" between the base name and the extension, so "C:\D\dict0001.dss" yields
            // "C:\D\dict0001i.dss" when the extension is returned with its dot.
            return (DirectoryHelper.getFullFileNameWithoutExtension(sDictFileSpec) + "i" + DirectoryHelper.getFileExtension(sDictFileSpec, true));
        }

        static private enDictationState GetFinalDictationState(enDictationState currentFinalState)
        {
            Trace.LogEnter("WorkflowManager", "GetFinalDictationState", "currentFinalState = {0}", currentFinalState);
            // A last finish option of Close_DictWithEP or Close_DictWithEPAndSR overrides the
            // requested final state with the matching delivery state; otherwise the given state is
            // returned as is.
            if (_lastDictFinishOption.HasValue && _lastDictFinishOption.Value == DictFinishOption.Close_DictWithEP)
            {
                return enDictationState.ADMIN_DELIVER;
            }
            if (_lastDictFinishOption.HasValue && _lastDictFinishOption.Value == DictFinishOption.Close_DictWithEPAndSR)
            {
                return enDictationState.ADMIN_SR_DELIVER;
            }
            return currentFinalState;
        }

        static private SetDictationStateReturnValue setDictationState(string sDictFileSpec, enDictationState newState, string sLastUserName, bool bResetDictPos)
        {
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}, {2}", sDictFileSpec, sLastUserName, bResetDictPos);
            // Uses bThrowExceptions = false, so a missing or unusable file yields a default return
            // value instead of an exception.
            return setDictationState(sDictFileSpec, newState, false, sLastUserName, bResetDictPos);
        }
        
        static internal SetDictationStateReturnValue setDictationState(string sDictFileSpec, enDictationState newState, bool bThrowExceptions, string sLastUserName, bool bResetDictPos)
        {
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}, {2}, {3}", sDictFileSpec, bThrowExceptions, sLastUserName, bResetDictPos); 
            // Passes a null source object, so the six-argument version loads the property object
            // from sDictFileSpec.
            return setDictationState( sDictFileSpec, null, newState, bThrowExceptions, sLastUserName, bResetDictPos);
        }
        
        static internal SetDictationStateReturnValue setDictationState(string sDictFileSpec, IDictationProperty sourceDictPropObj, enDictationState newState, bool bThrowExceptions, string sLastUserName, bool bResetDictPos)
        {
            Trace.LogEnter("WorkflowManager", "setDictationState", "{0}, {1}, {2}, {3}", sDictFileSpec, bThrowExceptions, sLastUserName, bResetDictPos);
            
            bool bFileIsUsable = false;
            
            // An UNKNOWN target state is refused before any file access; the caller receives a
            // default return value with no old state filled in.
            if (newState == Zentevik.GALNENIA.SpeechExec.DictController.enDictationState.DICT_STATE_UNKNOWN)
            {
                Trace.LogError("WorkflowManager.setDictationState: Dictation state cannot be set to UNKNOWN: " + sDictFileSpec);
                return new SetDictationStateReturnValue();
            }

            // Check if file exists and is usable (not read-only etc.)
            if (DirectoryHelper.CommonFastFileExists(sDictFileSpec))
            {
                try
                {
                    // XML dictation files skip the exclusive-access test and are always treated as
                    // usable.
                    if (sDictFileSpec.ToLower().EndsWith(".xml"))
                    {
                        bFileIsUsable = true;
                    }
                    else
                    {
                        // For audio files bFileIsUsable is set through the ref argument by the
                        // exclusive-access check.
                        DictContWrapper.DictFileMan.CanAccessExclusively(ref bFileIsUsable, sDictFileSpec);
                    }
                }

                catch (Exception ex)
                {
                    // With bThrowExceptions the original exception is rethrown with its stack;
                    // otherwise it is logged and bFileIsUsable stays false, so no state is
                    // written.
                    if (bThrowExceptions)
                    {
                        throw;
                    }
                    Trace.LogError(ex);
                }
            }
            else
            {
                // A missing file either throws ExFileNotFound or returns a default value,
                // depending on bThrowExceptions.
                if (bThrowExceptions)
                {
                    throw new ExFileNotFound(sDictFileSpec, sDictFileSpec);
                }
                else
                {
                    return new SetDictationStateReturnValue();
                }
            }
            SetDictationStateReturnValue returnValue = new SetDictationStateReturnValue(); ;
            // When the file is not usable the return value keeps its defaults, which callers can
            // tell apart from a real old state.
            if (bFileIsUsable)
            {
                // Set new file status
                IDictationProperty dictPropObj = (sourceDictPropObj == null) ? DictContWrapper.getDictationPropertyObject(sDictFileSpec) : sourceDictPropObj;
                // The old state and last user name are captured before anything is overwritten so
                // callers can restore or compare them.
                returnValue.OldDictationState = dictPropObj.State;
                returnValue.OldLastUserName = dictPropObj.LastUserName;
                dictPropObj.State = newState;

                // Moving into a delivery state also sets the matching dictation type; other states
                // leave the type as it was.
                if (newState == enDictationState.ADMIN_DELIVER)
                {
                    dictPropObj.DictationType = DictationType.Delivery_Remote;
                }
                else if (newState == enDictationState.ADMIN_SR_DELIVER)
                {
                    dictPropObj.DictationType = DictationType.Delivery_SR;
                }

                //Step 2.1.2.3.1.p.xiii.s
                dictPropObj.SetCustomProperty("LastModified", DateTime.Now);

                // Resetting positions sets all four positions to zero together, so playback,
                // transcription, recognition and correction all restart at the beginning.
                if (bResetDictPos)
                {
                    dictPropObj.DictationPosition = 0;
                    dictPropObj.TranscriptionPosition = 0;
                    dictPropObj.RecognitionPosition = 0;
                    dictPropObj.CorrectionPosition = 0;
                }
                // A null user name keeps the stored last user; any non-null value, including an
                // empty one, replaces it.
                if (sLastUserName != null)
                {
                    dictPropObj.LastUserName = sLastUserName;
                }
                try
                {
                    // A failed save is logged and reported through a dialog, yet the return value
                    // still carries the old state as if the change were made.
                    dictPropObj.SaveDictationProperties();
                }
                catch (Exception ex)
                {
                    Trace.LogError(ex);
                    displayDictStateSettingIsDeniedDialog();
                }
            }

            return returnValue;
        }


        // the xml file is updated, not the sound file!
        static internal void updateXMLFromSoundFile(string sXMLFile, string sAudioFile, Boolean bSetCreationTime, PlayRecResult playRecResult)
        {
            Trace.LogEnter("WorkflowManager", "updateXMLFromSoundFile", "{0}, {1}, {2}", sXMLFile, sAudioFile, bSetCreationTime);
            Trace.Log("updateXMLFromSoundFile: update XML with new soundfile info");

            // The XML is updated only when it exists and is not read-only; the legacy-header part
            // below runs in every case.
            bool bExists = DirectoryHelper.CommonFastFileExists(sXMLFile);
            if (bExists) // If XML file exists
            {
                bool bIsReadOnly = DirectoryHelper.isFileReadOnly(sXMLFile);
                if (bIsReadOnly) // if it is read-only; do not update this file!
                {
                    Trace.LogError("updateXMLFromSoundFile: Unable to update read-only file " + sXMLFile);
                }
                else // If not read-only: update XML file
                {
                    try
                    {
                        // Update failures are logged with the audio file name and message but not
                        // rethrown.
                        DictContWrapper.DictFileMan.UpdateDictationPropertiesWithSoundfileInformation(sXMLFile, sAudioFile, bSetCreationTime);
                    }
                    catch (Exception ex) 
                    {
                        Trace.LogError("updateXMLFromSoundFile: Unable to update from audio file " + sAudioFile);   
                        Trace.LogError(ex.Message);    
                    }
                }
            }
            else // If XML file does not exist:  Update might happen if a file syncronization event is happening in the background. No need for further handling
            {
                Trace.Log("updateXMLFromSoundFile: XML file doesn't exist");
            }

            // update the legacy headers, if any
            IDictationProperty itemDictPropX = DictContWrapper.getDictationPropertyObject(sAudioFile);
            // The property object is loaded from the audio file, so this second part can run even
            // when the XML step above was skipped.
            if (itemDictPropX != null)
            {
                Trace.Log("updateXMLFromSoundFile: update the legacy headers with XML data");
                if (bSetCreationTime)
                {
                    DateTime dt = DateTime.Now;
                    try
                    {
                        // If the file's creation time cannot be read, the current time set above
                        // is used.
                        dt = System.IO.File.GetCreationTime(sAudioFile);
                    }
                    catch
                    {
                    }

                    // CreationDateTime is written only when bSetCreationTime is set.
                    itemDictPropX.SetCustomProperty("CreationDateTime", dt);
                }

                if (playRecResult != null)
                {
                    // A stop during recording stores the position as the dictation position; any
                    // other stop stores it as the transcription position.
                    if (playRecResult.Recording)
                    {
                        itemDictPropX.DictationPosition = playRecResult.FilePositionWhenStopped;
                    }
                    else
                    {
                        itemDictPropX.TranscriptionPosition = playRecResult.FilePositionWhenStopped;
                    }

                }

                // Dragon dictations not yet marked as SR are marked once and given the SR
                // dictation type, so later calls leave them unchanged.
                if (DirectoryHelper.IsDragonDictation(sAudioFile) && !itemDictPropX.IsSrDictation)
                {
                    itemDictPropX.IsSrDictation = true;
                    itemDictPropX.DictationType = DictationType.SR; //for data migration propose
                }

                itemDictPropX.SaveDictationProperties();
                itemDictPropX = null;
            }
            Trace.Log("updateXMLFromSoundFile END");
        }

        static internal string generateTempDictationName(string sAudioExtension, bool bForSequencedRecording)
        {
            Trace.LogEnter("WorkflowManager", "generateTempDictationName", "{0}, {1}", sAudioExtension, bForSequencedRecording); 
            // Callers pass the extension without its dot; the result ends in the audio extension
            // followed by ".xml".
            sAudioExtension = "." + sAudioExtension; // add the leading .
            string sFilePrefix = UserSettController.I.getFileNamePrefixFromActiveAuthorProfile();
            // clean the name
            sFilePrefix = StringHelper.cleanFileNameString(sFilePrefix, "");

            //Step 2.3.1 b.
            IntSettingItem objCounter = UserSettController.I.getIntItem(SettingIDs.NewDict_FileCounterValue);
            // A missing counter setting is treated as counter value 0.
            string sCounter = generatePaddedCounterString((objCounter != null) ? objCounter.IntValue : 0);
            // The name is prefix, padded counter, an optional "_part001" for sequenced recording,
            // then ".<ext>.xml", e.g. "AB" + "0042" gives "AB0042_part001.dss.xml" for a sequenced
            // "dss" recording.
            return (sFilePrefix + sCounter + (bForSequencedRecording ? "_part001" : "") + sAudioExtension + ".xml");
        }

        //***********
        // Step 2.3.1 b
        //***********
        static internal string generatePaddedCounterString(int iCounterValue)
        {
            Trace.LogEnter("WorkflowManager", "generatePaddedCounterString", "{0}", iCounterValue);
            // The pad width comes from the active author profile.
            return (generatePaddedCounterString(UserSettController.I.getFileCounterWidthFromActiveAuthorProfile(), iCounterValue));
        }

        static private string generatePaddedCounterString(int iCounterWidth, int iCounterValue)
        {
            Trace.LogEnter("WorkflowManager", "generatePaddedCounterString", "{0}, {1}", iCounterWidth, iCounterValue);
            string sInner = NumberHelper.intToInnerString(iCounterValue);
            // Pads with leading zeros to the configured width but never shortens: with width 4,
            // "42" becomes "0042" and "12345" stays "12345".
            return (sInner.PadLeft(Math.Max(sInner.Length, iCounterWidth), '0'));
        }

        static internal void createDictationXML(string sDictXMLFile)
        {
            Trace.LogEnter("WorkflowManager", "createDictationXML", "{0}", sDictXMLFile);

           // The XML file must be created first, since the property object below is loaded from
           // that path.
           DictContWrapper.DictFileMan.CreateXMLFile(sDictXMLFile);


            IDictationProperty dict = DictContWrapper.getDictationPropertyObject(sDictXMLFile);
            // A new dictation always starts in DR_RECORDING.
            dict.State = enDictationState.DR_RECORDING;

            // Defaults are applied before the author check so a default author takes precedence
            // over the profile name.
            UserDefaultPropertiesHelper.I.applyDefaultsToDictation(dict, true);
            if (dict.Author.Trim() == "")
            {
                // Only a blank author, after trimming, is replaced by the active author profile
                // name.
                dict.Author = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
            }
            dict.SetCustomProperty("CreationDateTime", DateTime.Now);

            // Set initial property state
            StorePropertyController.I.InitializePropertiesFromSavedData(dict);

            CheckDictationIdentifier(dict);

            // Step 2.2.3.1.1g.
            touchDictation(dict);

            // All changes made above are written in a single complete save at the end.
            dict.SaveDictationProperties(enPropertySaveMode.Complete);

            dict = null;
        }

        static private void touchDictation(IDictationProperty dict)
        {
            Trace.LogEnter("WorkflowManager", "touchDictation");
            // Marks the active author profile as the last user; createDictationXML relies on this
            // before its final save.
            dict.LastUserName = UserSettController.QuickAccess.Rules_ActiveAuthorProfileName;
        }


        static private enDictationState getDictationState(string sDictFileSpec)
        {
            Trace.LogEnter("WorkflowManager", "getDictationState", "{0}", sDictFileSpec); 
            // Loads a fresh property object for each call and reads only its state.
            return DictContWrapper.getDictationPropertyObject(sDictFileSpec).State;
        }


        /// <summary>
        /// Returns true at the first property that is required for the current role and has no
        /// valid value; properties not required for that role are never read.
        /// </summary>
        static internal bool hasUnfilledMandatoryProperty(IDictationProperty dictPropObj)
        {
            Trace.LogEnter("WorkflowManager", "hasUnfilledMandatoryProperty");

            object objValue = null;
            Boolean bResult = false;
            foreach (IDictationPropertyInformation propInfo in DictContWrapper.AllDictPropInfos)
            {
                if ((propInfo.RequiredByAuthor && RoleInfo.IsAuthor) ||
                        (propInfo.RequiredByTranscriptionist && RoleInfo.IsTranscriptionist))
                {
                    objValue = null;
                    dictPropObj.GetCustomProperty(propInfo.PropertyIdentifier, true, ref objValue);

                    if (propInfo.Type == enBasicTypes.MULTIENUM)
                    {
                        // An unfilled multi-select value is null, an empty string or the integer
                        // 0.
                        if ((objValue == null) || ((objValue as string) == ""))
                        {
                            bResult = true;
                        }
                        else
                        {
                            int iValue = -1;
                            try 
                            { 
                                // The cast only succeeds for a boxed int; any other value leaves
                                // iValue at -1 and is not counted as unfilled.
                                iValue = (int) objValue; 
                            } 
                            catch 
                            { 
                            }
                            if (iValue == 0) { bResult = true; };
                        }
                    }
                    else
                    {
                        // bValue starts true for every type except ENUM, so non-enum properties
                        // fail only on null or empty text.
                        Boolean bValue = !(propInfo.Type == enBasicTypes.ENUM);
                        if (!bValue)
                        {
                            int iValue_1 = -1;
                            try
                            {
                                // Failed conversions leave -1, which is then treated as no
                                // selection.
                                iValue_1 = Convert.ToInt32(objValue);
                            }
                            catch
                            {
                            }
                            // A value of -1, whether stored or from a failed conversion, skips the
                            // lookup and leaves bValue false, so the property counts as unfilled.
                            if (iValue_1 != -1)
                            {
                                // An ENUM value counts as filled only if it matches one of the
                                // defined enum values; an out-of-range number is unfilled.
                                foreach (IEnumDescription ed in propInfo.EnumValues)
                                {
                                    if (ed.Value == iValue_1)
                                    {
                                        bValue = true;
                                        break;
                                    }
                                }
                            }
                        }
                        if ((objValue == null) || ((objValue as string) == "") || (!bValue))
                        {
                            bResult = true;
                        }
                    }
                }
                // Stops scanning at the first unfilled property, since one is enough for a true
                // result.
                if (bResult)
                {
                    break;
                }
            }

            return bResult;
        }

        /// <summary>
        /// Chooses the setting for the coming state: author states when bDictating is set,
        /// transcription states otherwise. A true setting shows the dialog; a false or missing
        /// setting falls back to the mandatory-property check.
        /// </summary>
        static internal bool needToDisplayDictPropDlg(IDictationProperty dictPropObj, bool bNew, bool bDictating, enDictationState nextDictState)
        {
            Trace.LogEnter("WorkflowManager", "needToDisplayDictPropDlg", "{0}, {1}", bNew, bDictating);

            // bNew picks the setting for new dictations or for editing existing ones; it is used
            // only when the next state is DR_RECORDING.
            SettingID Dict_DispDictPropDialog_BeforeNewDict_Auth =  bNew ? SettingIDs.Dict_DispDictPropDialogBeforeNewDictAuth : SettingIDs.Dict_DispDictPropDialogBeforeEditDictAuth;
    
            // Check if we need display dialog
            SettingID sid = null;
            Boolean bNeedToDisplayDictPropDlg = false;
            if (bDictating)
            {
                if (nextDictState == enDictationState.DR_RECORDING)
                {
                    sid = Dict_DispDictPropDialog_BeforeNewDict_Auth;
                }
                else if (nextDictState == enDictationState.DR_SUSPEND)
                {
                    sid = SettingIDs.Dict_DispDictPropDialogWhenSuspendDictAuth;
                }
                else if (nextDictState == enDictationState.DR_FINISH)
                {
                    sid = SettingIDs.Dict_DispDictPropDialogWhenFinishDictAuth;
                }
                else
                {
                    //  DR_SR_FINISH, EP_FINISH
                    if ((dictPropObj.IsSrDictation) &&
                            ((nextDictState == enDictationState.DR_SR_FINISH)
                            || (nextDictState == enDictationState.EP_FINISH)))
                    {
                        // SR dictations going to DR_SR_FINISH or EP_FINISH while dictating use the
                        // same setting as a normal author finish.
                        sid = SettingIDs.Dict_DispDictPropDialogWhenFinishDictAuth;
                    }
                }
            }
            else if (nextDictState == enDictationState.EP_RECORDING || (dictPropObj.IsSrDictation && nextDictState == enDictationState.SR_TRANSCRIBE))
            {
                // EP_RECORDING
                sid = SettingIDs.Dict_DispDictPropDialogBeforeStartTran;
            }
            else if (nextDictState == enDictationState.EP_SUSPEND || (dictPropObj.IsSrDictation && nextDictState == enDictationState.EP_SR_SUSPEND))
            {
                // EP_SUSPEND
                sid = SettingIDs.Dict_DispDictPropDialogAtSuspendTran;
            }
            else if (nextDictState == enDictationState.EP_FINISH)
            {
                sid = SettingIDs.Dict_DispDictPropDialogAtFinishTran;
            }

            // store the value in the BoolSettingItem
            // true    -> false
            // false   -> by mandatory tag
            if (sid != null)
            {
                // A missing setting leaves the flag false, so only the mandatory-property check
                // can still force the dialog.
                BoolSettingItem item = UserSettController.I.getBoolItem(sid);
                if (item != null)
                {
                    bNeedToDisplayDictPropDlg = item.BoolValue;
                }
            }

            //the mandatory information entering is forced only if the player actually goes into recording or transcription so will save this state
            //may not enter recoridng or transcription: abort when unsaved, intentional return from recording or transcription
            if (!bNeedToDisplayDictPropDlg && dictPropObj != null)
            {
                // Runs only when no setting asked for the dialog and a property object is present.
                bNeedToDisplayDictPropDlg = hasUnfilledMandatoryProperty(dictPropObj);
            }

            return bNeedToDisplayDictPropDlg;
        }

        static internal void displayDictPropDlg(string sFile, DictPropDialogButtonPressedEventHandler closeDialogEventHandler)
        {
            Trace.LogEnter("WorkflowManager", "displayDictPropDlg", "{0}", sFile); 
            // Shortcut with no welcome help and default values for the last two arguments.
            displayDictPropDlg(sFile, closeDialogEventHandler, false, null, false);
        }

        static internal void displayDictPropDlg(string sFile, DictPropDialogButtonPressedEventHandler closeDialogEventHandler, bool bShowWelcomeHelp)
        {
            Trace.LogEnter("WorkflowManager", "displayDictPropDlg", "{0}, {1}", sFile, bShowWelcomeHelp); 
            // Same as above but lets the caller choose whether welcome help is shown.
            displayDictPropDlg(sFile, closeDialogEventHandler, bShowWelcomeHelp, null, false);
        }

        #endregion
    }
}
