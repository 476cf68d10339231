/*
 * Wraps a delegate as a WPF ICommand, with an optional predicate deciding whether the command may
 * run.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM
{
    public class RelayCommand : ICommand
    {
        #region Fields

        /// <summary>
        /// Never null, because the constructor rejects a null delegate.
        /// </summary>
        protected readonly Action<object> _execute;
        protected readonly Predicate<object> _canExecute;

        #endregion // Fields

        #region Constructors

        public RelayCommand(Action<object> execute)
            : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            _execute = execute;
            _canExecute = canExecute;
        }
        #endregion // Constructors
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // With no predicate, the command is always enabled.
            return _canExecute == null ? true : _canExecute(parameter);
        }
        /// <summary>
        /// Handlers are attached to CommandManager.RequerySuggested, so availability is rechecked
        /// whenever WPF requeries, for example after NotifyPropertyChanged with isCommandRelated
        /// set, rather than through an event of the command's own.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {            
            add
            {
                CommandManager.RequerySuggested += value;
            }
            remove
            {
                CommandManager.RequerySuggested -= value;
            }
        }

        public virtual void Execute(object parameter)
        {
            _execute(parameter);
        }
    }
}
