/*
 * Adds a confirming Yes command gated by validators. Its can-execute check runs the validators in
 * list order and stops at the first that returns a reason. It publishes that reason and enables
 * Yes only when none was found. Executing Yes runs the abstract ExecuteYesCommand and then, if
 * CloseAfterYesCommand is set, signals a true dialog result. A validator that throws sets a false
 * result before the exception propagates.
 */
using ContentExplorer.Content.Model;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace ContentExplorer
{
    public abstract class YesNoDialogViewModelBase : DialogViewModelBase
    {
        public ICommand YesCommand { get; }
        public string YesText { get; protected set; }
        /// <summary>
        /// default is "null"
        /// </summary>
        public string CanNotExecuteYesCommandReason { get; set; }
        /// <summary>
        /// default is "false"
        /// </summary>
        public bool HasCanNotExecuteYesCommandReason => !string.IsNullOrEmpty(CanNotExecuteYesCommandReason);
        /// <summary>
        /// default is "true"
        /// </summary>
        public bool CloseAfterYesCommand { get; protected set; } = true;
        /// <summary>
        /// Subclasses add validators in their constructors; the order of the list is the order of
        /// checking.
        /// </summary>
        public List<IDialogValidator> YesCommandValidators { get; }

        protected YesNoDialogViewModelBase()
        {
            YesCommand = new RelayCommand(ExecuteYesCommandInternal, CanExecuteYesCommandInternal);
            YesCommandValidators = new();
        }

        private void ExecuteYesCommandInternal(object p)
        {
            ExecuteYesCommand(p);
            if (CloseAfterYesCommand)
            {
                // Reached only if ExecuteYesCommand returns normally; an exception there leaves
                // the dialog open.
                DialogResultValue = true;
            }
        }

        private bool CanExecuteYesCommandInternal(object p)
        {
            try
            {
                foreach (var validator in YesCommandValidators)
                {
                    // Each result overwrites the previous one; with no validators the property
                    // keeps whatever value it already had.
                    CanNotExecuteYesCommandReason = validator.Validate();
                    if (CanNotExecuteYesCommandReason != null)
                        break;
                }
                // Raised on every check because the validators' results can change without any
                // property setter on this object being used.
                RaisePropertyChanged(nameof(CanNotExecuteYesCommandReason));
                RaisePropertyChanged(nameof(HasCanNotExecuteYesCommandReason));

                return CanNotExecuteYesCommandReason == null;
            }
            catch (Exception e)
            {
                // Signals a false dialog result before rethrowing, so a failing validator ends the
                // dialog instead of leaving it in an unknown state.
                DialogResultValue = false;
                throw e;
            }
        }

        protected abstract void ExecuteYesCommand(object p);
    }
}
