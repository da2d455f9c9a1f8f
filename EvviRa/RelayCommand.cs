using System;
using System.Windows.Input;

namespace EvviRa
{
    /// <summary>
    /// A command whose sole purpose is to 
    /// relay its functionality to other
    /// objects by invoking delegates. The
    /// default return value for the CanExecute
    /// method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        readonly Action<object> _method = null;
        readonly Predicate<object> _conditional = null;

        #endregion // Fields

        #region Constructors

        /// <summary>
        /// Create a new command.
        /// </summary>
        public RelayCommand(Action<object> method, Predicate<object> conditional)
        {
            _method = method;
            _conditional = conditional;
        }

        #endregion // Constructors

        #region ICommand Members

        public bool CanExecute(object parameter)
        {
            // Without a delegate the command can never execute; without a condition it always can.
            if (_method == null)
            { 
                return false;
            }
            else
            {
                if (_conditional == null)
                {
                    return true;
                }
                else
                    return _conditional(parameter);
            }
        }

        event EventHandler _internalCanExecuteChanged;

        public void Execute(object parameter)
        {
            _method(parameter);
        }

        /// <summary>
        /// Occurs when changes occur that affect whether or not the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            // Handlers are kept locally and also given to CommandManager.RequerySuggested, so they
            // fire both on WPF's automatic requery and on RaiseCanExecuteChanged.
            add
            {
                _internalCanExecuteChanged += value;
                CommandManager.RequerySuggested += value;
            }

            remove
            {
                _internalCanExecuteChanged -= value;
                CommandManager.RequerySuggested -= value;
            }
        }

        /// <summary>
        /// This method will raise the CanExecuteChanged event if _conditional has a value
        /// passed in the constructor.  CanExcuteChanged is ordinarily invoked automatically
        /// by the framework, but when _conditional is set, nothing (no events) invokes the
        /// framework's event handling mechanism for CanExecuteChanged.  Therefore, it must
        /// be invoked directly from your code.
        /// </summary>
        /// <remarks>
        /// See: http://stackoverflow.com/questions/1489085/nullity-of-relaycommand-autoenable-feature
        /// </remarks>
        public void RaiseCanExecuteChanged ()
        {
            // Does nothing when no condition was given, since such a command's answer never
            // changes once built.
            if (_conditional != null)
                OnCanExecuteChanged();
        }

        /// <summary>
        /// Raises the CanExecuteChanged event for the handlers subscribed to this command
        /// </summary>
        protected virtual void OnCanExecuteChanged()
        {
            // Copying to a local first keeps a handler removed on another thread from causing a
            // null call.
            EventHandler handler = _internalCanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        #endregion // ICommand Members

    }
}
