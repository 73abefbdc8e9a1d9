/*
 * Keeps validation messages in a dictionary keyed by an error index. ErrorFlags reads the same
 * dictionary, so HasError always shows the current state. SetError, and a ClearError that removes
 * something, raise PropertyChanged for "HasError" so bound controls re-read the flags.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Zentevik.GALNENIA.SpeechExec.UICommon.ViewModel;

namespace Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel
{
    /// <summary>
    /// Base of the WinForms view models: property change notification and numbered validation
    /// errors (set, cleared, read by index).
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IViewModelErrors
    {
        private readonly Dictionary<int, string> _errors = new Dictionary<int, string>();

        protected ViewModelBase()
        {
            HasError = new ErrorFlags(_errors);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// HasError[index] tells whether the error with that index is set.
        /// </summary>
        public ErrorFlags HasError { get; }

        public string GetError(int index)
        {
            string error;
            // An index that was never set gives the empty string; an index set to null gives null.
            return _errors.TryGetValue(index, out error) ? error : string.Empty;
        }

        protected void SetError(int index, string error)
        {
            _errors[index] = error;
            // Raised on every call, even when the same message is set again.
            OnPropertyChanged("HasError");
        }

        protected void ClearError(int index)
        {
            // Clearing an index that is not set raises nothing.
            if (_errors.Remove(index))
            {
                OnPropertyChanged("HasError");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public sealed class ErrorFlags
        {
            private readonly Dictionary<int, string> _errors;

            /// <summary>
            /// Holds the view model's own dictionary, so the flags follow later SetError and
            /// ClearError calls.
            /// </summary>
            internal ErrorFlags(Dictionary<int, string> errors) { _errors = errors; }

            public bool this[int index] => _errors.ContainsKey(index);
        }

        bool IViewModelErrors.HasError(int index) => HasError[index];
    }
}
