using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;
using System.Windows.Threading;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
    /// <summary>
    /// A command that runs a delegate; its can-execute rule is re-queried when a property it
    /// listens on (ListenOn) changes.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises CanExecuteChanged whenever <paramref name="source"/> reports a change of the
        /// named property, through <paramref name="dispatcher"/> when it is given and the change
        /// comes from another thread.
        /// </summary>
        public RelayCommand ListenOn<TSource>(TSource source, Expression<Func<TSource, object>> property, Dispatcher dispatcher)
            where TSource : INotifyPropertyChanged
        {
            Listen(source, ObservableObject.CreateArgs(property).PropertyName, dispatcher, RaiseCanExecuteChanged);
            return this;
        }

        internal static void Listen(INotifyPropertyChanged source, string propertyName, Dispatcher dispatcher, Action raise)
        {
            source.PropertyChanged += (sender, e) =>
            {
                if (e.PropertyName != propertyName)
                {
                    return;
                }
                if (dispatcher == null || dispatcher.CheckAccess())
                {
                    raise();
                }
                else
                {
                    dispatcher.BeginInvoke(raise);
                }
            };
        }
    }
}
