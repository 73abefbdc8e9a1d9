using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels
{
    /// <summary>
    /// Data context of the progress window: the window may be closed only while Close or Retry is
    /// offered.
    /// </summary>
    public class ProgressVM : ObservableObject
    {
        private bool _isCloseVisible;
        private bool _isRetryVisible;

        public bool IsCloseVisible
        {
            get { return _isCloseVisible; }
            set
            {
                _isCloseVisible = value;
                RaisePropertyChanged(nameof(IsCloseVisible));
            }
        }

        public bool IsRetryVisible
        {
            get { return _isRetryVisible; }
            set
            {
                _isRetryVisible = value;
                RaisePropertyChanged(nameof(IsRetryVisible));
            }
        }
    }
}
