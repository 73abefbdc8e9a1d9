/*
 * Lists the word editor's error codes; the form casts ErrorInvalidWord to int to bind its error
 * icon and tooltip.
 */
using Zentevik.GALNENIA.SpeechExec.Recognition.Data;
using Zentevik.GALNENIA.SpeechExec.Recognition.Offline.Adaptation;
using Zentevik.GALNENIA.SpeechExec.UICommon.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Adaptation.ViewModel
{
    public enum WordEditorViewModelErrors
    {
        ErrorInvalidWord = 0
    };
}
