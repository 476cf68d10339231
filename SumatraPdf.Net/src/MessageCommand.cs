/*
 * Wraps one fixed DocumentCommand as a WPF ICommand. The constructor attaches the given handler to
 * DocumentCommandEvent. Execute ignores its parameter and raises the event with the stored
 * DocumentCommand, doing nothing when no handler remains. CanExecute is true when there is no
 * predicate, and otherwise returns the predicate's answer for the parameter.
 */
using System;
using System.Windows.Input;

namespace SumatraPdf.Net
{
    public class MessageCommand : ICommand
    {
        private Action<DocumentCommand> onDocumentCommand;
        public event Action<DocumentCommand> DocumentCommandEvent
        {
            add { onDocumentCommand += value; }
            remove { onDocumentCommand -= value; }

        }
        public DocumentCommand DocumentCommand { get; set; }
        protected readonly Predicate<object> _canExecute;
        public MessageCommand(DocumentCommand documentCommand, Action<DocumentCommand> handler)
        {
            this.DocumentCommand = documentCommand;
            this.DocumentCommandEvent += handler;
        }

        public MessageCommand(DocumentCommand documentCommand, Action<DocumentCommand> handler, Predicate<object> canExecute)
        {
            this.DocumentCommand = documentCommand;
            this.DocumentCommandEvent += handler;
            this._canExecute = canExecute;
        }
        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(parameter);
        }

        /// <summary>
        /// Handlers are attached straight to CommandManager.RequerySuggested, so WPF re-queries
        /// CanExecute whenever it suggests commands be re-evaluated, such as after input or focus
        /// changes.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public void Execute(object parameter)
        {
            if (this.onDocumentCommand != null)
            {
                this.onDocumentCommand(this.DocumentCommand);
            }
        }
    }
}
