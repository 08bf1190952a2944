/*
 * Delegate-backed commands. RelayCommand works on the raw parameter, and RelayCommand<T> on a
 * parameter cast to T by its base class. A missing canExecute means always executable, and
 * failures in execute are reported rather than thrown.
 */
using ContentExplorer.Helpers;
using System;

namespace ContentExplorer
{
    public class RelayCommand : Command
    {
        private Action<object> execute;
        private Func<object, bool> canExecute;

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(object parameter)
        {
            try
            {
                // A throwing predicate counts as not executable instead of propagating into WPF's
                // re-query.
                return canExecute is null || canExecute.Invoke(parameter);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public override void Execute(object parameter)
        {
            try
            {
                // A null execute delegate throws here and is reported like any other failure.
                execute.Invoke(parameter);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ReportException(ex);
            }
        }
    }

    public class RelayCommand<T> : Command<T>
    {
        private Action<T> execute;
        private Func<T, bool> canExecute;

        public RelayCommand(Action<T> execute, Func<T, bool> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public override bool CanExecute(T parameter)
        {
            // Unlike the untyped version, an exception from the predicate propagates to the
            // caller.
            return canExecute is null || canExecute.Invoke(parameter);
        }

        public override void Execute(T parameter)
        {
            try
            {
                execute.Invoke(parameter);
            }
            catch (Exception ex)
            {
                ExceptionHelper.ReportException(ex);
            }
        }
    }
}
