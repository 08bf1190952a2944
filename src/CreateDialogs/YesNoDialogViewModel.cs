using System;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the yes no dialog
    /// </summary>
    public class YesNoDialogViewModel : YesNoDialogViewModelBase
    {
        #region Properties and constructors

        /// <summary>
        /// Gets the message displayed in the dialog
        /// </summary>
        public string MessageText { get; }

        /// <summary>
        /// Action to occur when yes command is triggered
        /// </summary>
        private Action m_acceptDialogAction;

        /// <summary>
        /// Constructor for the yes no dialog
        /// </summary>
        /// <param name="title">The dialogs title</param>
        /// <param name="message">The dialogs messages</param>
        /// <param name="yesText">Name of the yes command</param>
        /// <param name="noText">Name of the no command</param>
        /// <param name="acceptDialogAction">Action to occur when yes command is triggered</param>
        public YesNoDialogViewModel(string title, string message, string yesText = "Yes", string noText = "No", Action acceptDialogAction = null)
        {
            this.m_acceptDialogAction = acceptDialogAction;

            TitleText = title;

            MessageText = message;

            NoText = noText;
            YesText = yesText;
        }
        #endregion

        protected override void ExecuteYesCommand(object p)
        {
            m_acceptDialogAction?.Invoke();
        }
    }

}
