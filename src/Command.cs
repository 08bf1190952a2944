/*
 * Base classes for WPF commands. Command hooks CanExecuteChanged to
 * CommandManager.RequerySuggested and is disabled by default. Command<T> checks the untyped
 * parameter against T before passing it to typed overrides.
 */
using System;
using System.Windows.Input;

namespace ContentExplorer
{
    public abstract class Command : ICommand
    {
        public event EventHandler CanExecuteChanged
        {
            // The handler is attached to CommandManager, so WPF re-queries CanExecute on its own
            // input events.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public virtual string CanNotExecuteReason { get; set; }
        public bool HasCanNotExecuteReason => !string.IsNullOrEmpty(CanNotExecuteReason);

        public virtual bool CanExecute(object parameter)
        {
            return false;
        }

        public virtual void Execute(object parameter)
        {
        }
    }

    public abstract class Command<T> : Command
    {
        public sealed override bool CanExecute(object parameter)
        {
            // A null parameter or one of another type reports false instead of throwing.
            if (parameter is T typedParameter)
            {
                return CanExecute(typedParameter);
            }
            else
            {
                return false;
            }
        }

        public sealed override void Execute(object parameter)
        {
            // Unlike CanExecute, a parameter of another type throws InvalidCastException here.
            Execute((T)parameter);
        }

        public abstract bool CanExecute(T parameter);
        public abstract void Execute(T parameter);
    }
}
