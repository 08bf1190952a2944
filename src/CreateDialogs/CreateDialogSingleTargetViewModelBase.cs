using ContentExplorer.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for create dialogs that create a single target file
    /// </summary>
    public abstract class CreateDialogSingleTargetViewModelBase : CreateDialogViewModelBase
    {
        #region Properties and constructors
        public TargetPathSingleTemplateModel TargetPathModel
        {
            get
            {
                return (TargetPathSingleTemplateModel)this.TextListModel.TargetPathModels.SingleOrDefault();
            }
        }
        public FileNameInputModel FileInputModel
        {
            get
            {
                return this.TextListModel.FileNameInputs.SingleOrDefault();
            }
        }

        /// <summary>
        /// Gets and sets the caption value of the first (and only) FileNameModel wrapper
        /// </summary>
        public string FileNameCaption
        {
            get
            {
                return this.FileInputModel.FileNameCaption;
            }

            set
            {
                this.FileInputModel.FileNameCaption = value;
            }
        }

        /// <summary>
        /// Gets and sets the value of the first (and only) FileNameModel wrapper
        /// </summary>
        public string FileNameValue
        {
            get
            {
                return this.FileInputModel.FileNameValue;
            }

            set
            {
                this.FileInputModel.FileNameValue = value;
            }
        }

        /// <summary>
        /// Gets and sets a method that formats the value of the first (only) FileNameModel wrapper. Also triggers the format event.
        /// </summary>
        public Func<ContentDirectoryInfo, string> FileNameFormatGetter
        {
            get
            {
                return this.FileInputModel.FileNameFormatGetter;
            }

            set
            {
                this.FileInputModel.FileNameFormatGetter = value;
            }
        }

        public CreateDialogSingleTargetViewModelBase(TreeItemService treeItemService, List<ContentDirectoryInfo> targetDirectoryOptions)
           : base(treeItemService)
        {
            var targetPath = new TargetPathSingleTemplateModel(TargetDirectoryOptionsFilter(targetDirectoryOptions).ToList());
            var input = new FileNameInputModel("");
            this.TextListModel.AddInput(targetPath, input);
            YesCommandValidators.Add(new TargetPathNotNullValidator(TargetPathModel));
            YesCommandValidators.Add(new TargetFileNotExistValidator(this.TextListModel));
            YesCommandValidators.Add(new ValidFileNameValidator(this.FileInputModel));
        }
        #endregion

        /// <summary>
        /// Filter the given directory options for the target path selection
        /// </summary>
        public override IEnumerable<ContentDirectoryInfo> TargetDirectoryOptionsFilter(List<ContentDirectoryInfo> source)
        {
            return source.Where(x => x.Module?.ModuleProject == "Server");
        }

        protected sealed override bool ExecuteYesCommand(object p, List<SelectedTarget> selectedTargets)
        {
            return ExecuteYesCommand(p, selectedTargets.Single().FullName);
        }

        protected abstract bool ExecuteYesCommand(object p, string selectedTargetFullName);
    }
}
