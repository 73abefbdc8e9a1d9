/*
 * Keeps at most one error and one warning message per id, in two dictionaries. Setting or clearing
 * either kind raises ErrorsChanged for that id, then a change notice for both HasErrors and
 * HasWarnings so bindings read them again. Only errors reach WPF through GetErrors; warnings are
 * read only through Warnings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Core.UI.Wpf.Mvvm.Validation
{
    /// <summary>
    /// A view model that keeps one error and one warning message per id (a property name or a
    /// rule id) and reports the errors to WPF bindings.
    /// </summary>
    public abstract class ValidationObservableObject : ObservableObject, INotifyDataErrorInfo
    {
        private readonly Dictionary<string, string> _errors = new Dictionary<string, string>();
        private readonly Dictionary<string, string> _warnings = new Dictionary<string, string>();

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public bool HasErrors => _errors.Count > 0;

        public bool HasWarnings => _warnings.Count > 0;

        public IReadOnlyDictionary<string, string> Errors => _errors;

        public IReadOnlyDictionary<string, string> Warnings => _warnings;

        public IEnumerable GetErrors(string propertyName)
        {
            string message;
            // A null name, which asks for whole-object errors, and an id with no error both give
            // an empty array; an id with an error gives a one-element array.
            return propertyName != null && _errors.TryGetValue(propertyName, out message) ? new[] { message } : new string[0];
        }

        protected void SetError(string id, string message)
        {
            // The indexer replaces any earlier message for the id; the events fire even when the
            // message is unchanged.
            _errors[id] = message;
            OnValidationChanged(id);
        }

        protected void ClearError(string id)
        {
            // Remove returns false when the id had no error, so clearing an absent id raises no
            // events.
            if (_errors.Remove(id))
            {
                OnValidationChanged(id);
            }
        }

        protected void SetWarning(string id, string message)
        {
            _warnings[id] = message;
            OnValidationChanged(id);
        }

        protected void ClearWarning(string id)
        {
            if (_warnings.Remove(id))
            {
                OnValidationChanged(id);
            }
        }

        private void OnValidationChanged(string id)
        {
            // Both flags are announced whichever dictionary changed, so one method serves errors
            // and warnings alike.
            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(id));
            RaisePropertyChanged(nameof(HasErrors));
            RaisePropertyChanged(nameof(HasWarnings));
        }
    }
}
