/*
 * Wraps delegates as an ICommand for WPF bindings: Execute passes the binding's parameter to the
 * action, and CanExecute asks the optional predicate.
 */
using System;
using System.Windows.Input;

namespace Vpn.Common.ViewModels
{
    public sealed class ViewModelCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public ViewModelCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// WPF asks again whenever CommandManager suggests a requery, for example after input.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            // Execute doesn't ask CanExecute first; WPF controls check it before invoking, but
            // direct callers, as in the tests, skip that check.
            _execute(parameter);
        }
    }
}
