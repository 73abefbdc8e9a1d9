using System;
using SpExec.WebDrive.Client.Interfaces;

namespace SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations
{
    /// <summary>
    /// Checks out the cloud dictations whose properties are edited and checks them in afterwards.
    /// </summary>
    public class EditDictationPropertiesVM
    {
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

        public bool CollectWebDrivenDictationsNotInUploadQueue(string[] dictationFilePaths)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public bool CheckOut(bool isSimplePlayer)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }

        public void CheckIn(EditDictationPropertiesCheckInType checkInType)
        {
            throw new NotImplementedException("W17: the cloud server connection is not joined yet.");
        }
    }
}
