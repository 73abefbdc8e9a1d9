using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.LocalCache.Model;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Checks out the cloud dictations whose properties are edited and checks them in afterwards.
    /// </summary>
    public class EditDictationPropertiesVM
    {
        private string[] _dictationsToOpen = new string[0];

        public EditDictationPropertiesVM(IEditDictationPropertiesView view)
        {
            EditDictationPropertiesView = view;
        }

        /// <summary>The view of the running step; each step in its own thread sets its own.</summary>
        public IEditDictationPropertiesView EditDictationPropertiesView { get; set; }

        /// <summary>Set when a locked dictation may be edited anyway (its editing deadline expired).</summary>
        public bool BypassLockedFlag { get; set; }

        public int NumberOfWebDrivenDictationsNotInUploadQueue { get; private set; }

        public string[] WebDriveDictationInUploadQueueAndOnlyExistsLocally { get; private set; }

        /// <summary>
        /// Sorts the cloud dictations among the paths: those not in the upload queue are checked
        /// out, those waiting in it as new ones (not on the server yet) are listed apart. True
        /// when any path is a cloud dictation.
        /// </summary>
        public bool CollectWebDrivenDictationsNotInUploadQueue(string[] dictationFilePaths)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CollectWebDrivenDictationsNotInUploadQueue");
            var cacheHelper = ObjectFactory.GetInstance<LocalCacheHelper>();
            string[] webDriven = dictationFilePaths.Where(p => WebDriveDictation.Of(p) != null).ToArray();
            var states = webDriven.ToDictionary(p => p, p => cacheHelper.GetCacheItemStateInUploadQueue(p, EditDictationPropertiesView));
            _dictationsToOpen = webDriven.Where(p => states[p] == CacheItemStateInUploadQueue.NotInQueue).ToArray();
            NumberOfWebDrivenDictationsNotInUploadQueue = _dictationsToOpen.Length;
            WebDriveDictationInUploadQueueAndOnlyExistsLocally = webDriven.Where(p => states[p] == CacheItemStateInUploadQueue.NewOrUpdateWaitingForUpload).ToArray();
            return webDriven.Length > 0;
        }

        /// <summary>
        /// Fetches the server's version of each collected dictation and checks it out; the view
        /// learns the ones opened. One checked out by another user is opened only with
        /// BypassLockedFlag, else the properties are shown read-only.
        /// </summary>
        public bool CheckOut(bool isSimplePlayer)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CheckOut", "{0}", isSimplePlayer);
            var opened = new List<string>();
            try
            {
                var client = WebDriveDictation.Connect();
                foreach (string dictationFilePath in _dictationsToOpen)
                {
                    WebDriveDictation dictation = WebDriveDictation.Of(dictationFilePath);
                    dictation.Download(client, true);
                    try
                    {
                        dictation.CheckOut(client);
                        opened.Add(dictationFilePath);
                    }
                    catch (Exception ex) when (WebDriveDictation.IsCheckedOutByOther(ex))
                    {
                        if (BypassLockedFlag)
                        {
                            opened.Add(dictationFilePath);
                        }
                        else
                        {
                            EditDictationPropertiesView.SetDictationPropertiesReadOnly();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                EditDictationPropertiesView.HandleException(ex);
                return false;
            }
            finally
            {
                EditDictationPropertiesView.OpenedDictations = opened.ToArray();
            }
            return true;
        }

        /// <summary>Uploads the opened dictations' changes; at the finish they are checked in too.</summary>
        public void CheckIn(EditDictationPropertiesCheckInType checkInType)
        {
            Trace.LogEnter("EditDictationPropertiesVM", "CheckIn", "{0}", checkInType);
            foreach (string dictationFilePath in EditDictationPropertiesView.OpenedDictations ?? new string[0])
            {
                WebDriveDictation.Perform(EditDictationPropertiesView, dictationFilePath, (dictation, client) =>
                {
                    dictation.Upload(client, true);
                    if (checkInType == EditDictationPropertiesCheckInType.Finish)
                    {
                        dictation.CheckIn(client);
                    }
                });
            }
        }
    }
}
