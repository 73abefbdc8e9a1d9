using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Data context of its activation window; the window reads no member of it yet.
    /// </summary>
    public class WarningSkipRegistrationVM : ObservableObject
    {
    }
}
