using System;
using System.Diagnostics;
using System.Windows.Input;

namespace DynamicCellSupervisor.Commands
{
    /// <summary>
    /// Implementation of ICommand interface that allows the ViewModel to create commands which can be exposed to the View(s).
    /// </summary>
    /// <remarks>
    /// There are two constructors created to allow cases where the CanExecute logic will or will not be needed.
    /// </remarks>
    public class RelayCommand : ICommand
    {
        /// <summary>
        /// Null means always executable. Every command in MainViewModel is built without it, so the
        /// buttons are enabled through IsEnabled bindings instead.
        /// </summary>
        readonly Func<bool> _canExecute;
        readonly Action _execute;

        /// <summary>
        /// Constructor for the case where the Command does not determine executability.
        /// </summary>
        /// <param name="execute">An encapsulation of the method used by the Command.</param>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Consturctor that creates the necessary references to functions used for the Execute functionality and if required, the CanExecute functionality.
        /// </summary>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            // A missing action fails at construction rather than on first execute.
            if (execute == null)
                throw new ArgumentNullException("execute");

            _execute = execute;
            _canExecute = canExecute;
        }

        /// <summary>
        /// Allows the the ViewModel of an object to notify the relevent View(s) that the the state of the Command's ability to Execute has changed.
        /// </summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Maps back to the type of Command that is being used.  For this, we are only allowing the notion of a Delegate Type Command to be used.
        /// </summary>
        /// <param name="parameter">Not used.</param>
        /// <returns>True if no CanExecute function was supplied, otherwise the result of that function.</returns>
        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return _canExecute == null ? true : _canExecute();
        }

        /// <summary>
        /// Executes this command.
        /// </summary>
        public void Execute(object parameter)
        {
            // The predicate is re-checked so that a direct Execute call cannot bypass it.
            if (CanExecute(parameter))
                _execute();
        }

        /// <summary>
        /// Raised CanExecuteChanged event
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            // CanExecuteChanged is raised only through this method. Copying the handler first
            // keeps the null check valid if a listener unsubscribes meanwhile.
            EventHandler handler = CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
