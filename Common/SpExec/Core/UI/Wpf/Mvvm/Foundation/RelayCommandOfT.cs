/*
 * Wraps an action and an optional predicate on a T as an ICommand. The object parameter WPF passes
 * is cast to T on every call. ListenOn reuses RelayCommand.Listen, so a change of the watched
 * property raises CanExecuteChanged, marshalled to the dispatcher thread when needed.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Threading;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
    /// <summary>
    /// A command that runs a delegate with its parameter of type <typeparamref name="T"/>.
    /// </summary>
    public class RelayCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command can always run. A parameter that is not a T throws
            // InvalidCastException here and in Execute.
            return _canExecute == null || _canExecute((T)parameter);
        }

        public void Execute(object parameter)
        {
            _execute((T)parameter);
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public RelayCommand<T> ListenOn<TSource>(TSource source, Expression<Func<TSource, object>> property, Dispatcher dispatcher)
            where TSource : INotifyPropertyChanged
        {
            // CreateArgs is used only to read the member name out of the expression; returning
            // this lets ListenOn calls be chained.
            RelayCommand.Listen(source, ObservableObject.CreateArgs(property).PropertyName, dispatcher, RaiseCanExecuteChanged);
            return this;
        }
    }
}
