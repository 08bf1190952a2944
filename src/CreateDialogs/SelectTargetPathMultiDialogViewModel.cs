/*
 * Dialog view model that lets the user pick several directories from the given options and, on
 * Select, hands the chosen list to a callback supplied by the caller.
 */
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the select target path dialog
    /// </summary>
    public class SelectTargetPathMultiDialogViewModel : YesNoDialogViewModelBase
    {
        #region Properties and constructors

        public TargetPathMultiTemplateModel TargetPathModel { get; }

        /// <summary>
        /// Invoked on every yes command with no null check, unlike the optional action of the
        /// yes/no dialog, so callers must supply one.
        /// </summary>
        private System.Action<List<ContentDirectoryInfo>> m_acceptDialogAction;

        public SelectTargetPathMultiDialogViewModel(IDirectoryInfoCollection targetDirectoryOptions, System.Action<List<ContentDirectoryInfo>> acceptDialogAction)
        {
            TargetPathModel = new TargetPathMultiTemplateModel(targetDirectoryOptions);

            this.m_acceptDialogAction = acceptDialogAction;

            YesText = "Select";
        }
        #endregion

        protected override void ExecuteYesCommand(object p)
        {
            // ToList builds a new list, so the list the callback receives does not follow later
            // changes to the selection.
            m_acceptDialogAction(TargetPathModel.SelectedDirectories.ToList());
        }
    }
}
