/*
 * Carries the list of opened dictations and can switch the dictation property display into locked
 * mode.
 */
using Zentevik.GALNENIA.SpeechExec.Common.Interfaces;
using SpExec.WebDrive.Client.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.Views
{
    public class EditDictationPropertiesView : WebDriveViewBase, IEditDictationPropertiesView
    {
        public string[] OpenedDictations { get; set; }

        public EditDictationPropertiesView()
        {
        }

        public EditDictationPropertiesView(IProgressCallback progressForm)
            : base(progressForm)
        {
        }

        public void SetDictationPropertiesReadOnly()
        {
            // The flag is set on the shared DictPropUI rather than on this view, and nothing here
            // sets it back to false.
            DictContWrapper.DictPropUI.ShowAsLocked = true;
        }
    }
}
