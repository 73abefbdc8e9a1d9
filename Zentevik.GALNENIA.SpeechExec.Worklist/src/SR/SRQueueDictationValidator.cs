/*
 * Decides whether dictations that arrive in or leave a SpeechLive typing folder should go to the
 * speech recognition queue, and hands the chosen ones to SendToSRQueueAdapter. Both public entry
 * points first run the same gate: a non-empty list, the author role, Dragon available and enabled,
 * the auto-queue setting, and a typing folder. For arrivals, each file is then filtered by state,
 * recognition info and the user's queue filter. The files that pass are added under a modal
 * progress window, after which the queue may be started automatically. For removals, the files go
 * straight to the adapter without per-file filtering.
 */
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Recognition.Helpers;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Helpers;
using System;
using System.Collections.Generic;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.SR
{
    public class SRQueueDictationValidator 
    {
        public SRQueueDictationValidator()
        {
            Trace.LogEnter("SRQueueDictationValidator", "SRQueueDictationValidator");
        }

        public void SendDownloadedDictationsToSRQueue(string[] files, Guid folderID)
        {
            Trace.LogEnter("SRQueueDictationValidator", "SendDownloadedDictationsToSRQueue", "folderID: {0}", folderID);
            if (!IsSendingToSRQueueAllowed(files, folderID))
                return;
            
            // Both settings are read once and applied to every file in the batch.
            var queueMode = UserSettController.QuickAccess.SR_Dragon_SpeechLiveQueueMode;
            var queueModeFilter = UserSettController.QuickAccess.SR_Dragon_SpeechLiveQueueFilterCriteria;

            var filesToBeAdded = new List<string>();

            foreach (var file in files)
            {
                //only Ready dictations are put in the queue, but also only if there is no queuing info: the dictation is  waiting to be recognized (not as e.g. recognized)
                var dictProps = DictContWrapper.getDictationPropertyObject(file);
                // A dictation with null properties is skipped; one that throws is not caught here,
                // and the exception aborts the whole batch.
                if (dictProps != null && dictProps.State == enDictationState.Ready && string.IsNullOrEmpty(dictProps.SRInformation))
                {
                    // With mode ALL, or with no filter configured, every Ready dictation without
                    // recognition info is taken.
                    if (queueMode == (int)WebDriveListFilteringMode.ALL || queueModeFilter == null)
                        filesToBeAdded.Add(file);
                    else
                    {
                        // Otherwise the custom property named by the filter's Text must be a
                        // string that contains the filter's Value, with both upper-cased first; a
                        // missing or non-string property excludes the file. Example: Value "urg"
                        // and property "Urgent" become "URG" and "URGENT", which matches.
                        object customVal = null;
                        dictProps.GetCustomProperty(queueModeFilter.Text, ref customVal);
                        var strCustomVal = customVal as String;
                        if (strCustomVal != null && strCustomVal.ToUpper().Contains(queueModeFilter.Value.ToUpper()))
                        {
                            // An empty filter Value is contained in every string, so this second
                            // test narrows that case: with an empty Value, only dictations whose
                            // property is itself an empty string are added.
                            if (!String.IsNullOrEmpty(queueModeFilter.Value) || String.IsNullOrEmpty(strCustomVal))
                                filesToBeAdded.Add(file);
                        }
                    }
                }
            }
            // The adapter returns at once for an empty list; otherwise it returns only after its
            // modal progress window closes.
            var threadParam = new FileListOperationThreadParam { FileSpecs = filesToBeAdded.ToArray() };
            new SendToSRQueueAdapter().AddDictationsToSRQueueWithProgress(threadParam);

            // This runs even when nothing was added in this call, so dictations already waiting
            // can trigger the start, as long as the queue has active items and is not running.
            if (SRController.I.QueueManager != null && SRController.I.QueueManager.ActiveCount>0 && !SRController.I.QueueManager.IsQueueRunning
                && UserSettController.QuickAccess.SR_StartQueueAutomaticallyAfterDictationWasAdded)
                SRController.I.StartQueueAutomaticallyAfterDictationWasAdded();
        }

        public void SendDeletedDictationsToSRQueue(string[] files, Guid folderID)
        {
            Trace.LogEnter("SRQueueDictationValidator", "SendDeletedDictationsToSRQueue", "folderID: {0}", folderID);
            if (!IsSendingToSRQueueAllowed(files, folderID))
                return;
            
            new SendToSRQueueAdapter().RemoveDictationsFromSRQueueWithProgress(files);
        }

        /// <summary>
        /// The conditions short-circuit in order, so the folder-type lookup happens only when the
        /// cheaper checks pass; files must not be null, and an empty array yields false.
        /// </summary>
        private bool IsSendingToSRQueueAllowed(string[] files, Guid folderID)
        {
            Trace.LogEnter("SRQueueDictationValidator", "IsSendingToSRQueueAllowed", "folderID: {0}", folderID);
            return files.Length != 0 && RoleInfo.IsAuthor && IsSREnabledAndAvailable &&
                UserSettController.QuickAccess.SR_Dragon_SpeechLiveAutoQueueDictations &&
                IsLocatedInAppropriateSpeechLiveFolder(folderID);
        }

        private bool IsLocatedInAppropriateSpeechLiveFolder(Guid folderID)
        {
            Trace.LogEnter("SRQueueDictationValidator", "IsLocatedInAppropriateSpeechLiveFolder", "folderID: {0}", folderID);
            // Only folders whose SpeechLive type is Typing qualify; any other type returns false.
            var sELiveFolderType = Core.ObjectFactory.GetInstance<SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveSettingsController>().
                                            GetSELiveFolderTypeForFolderID(folderID);
            return sELiveFolderType == SpExec.WebDrive.Client.Activation.ClientSettings.WebDriveFolderTypes.Typing;
        
        }

        private bool IsSREnabledAndAvailable
        {
            get
            {
                // The Dragon recognition setting is read only when CheckDragon(false) succeeds.
                return SingletonManager.DragonEnvironment.CheckDragon(false) && UserSettController.QuickAccess.SR_UseDragonRecognition;
            }
        }
    }
}
