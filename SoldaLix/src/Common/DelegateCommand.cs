using System;
using System.Windows.Input;

namespace SoldaLix.Common
{
    /// <summary>
    /// ICommand that runs an Action, optionally guarded by a Func&lt;bool&gt;.
    /// </summary>
    class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action execute)
            : this(execute, null)
        {
        }

        public DelegateCommand(Action execute, Func<bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Handlers go to CommandManager, so CanExecute is asked again after each user input
        /// (checking a row, typing a year) without the view model raising anything.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute();
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        /// <summary>
        /// Tells bound controls to ask CanExecute again after a change that came from no user
        /// input, such as a finished background job. Call it on the UI thread.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            CommandManager.InvalidateRequerySuggested();
        }
    }
}
