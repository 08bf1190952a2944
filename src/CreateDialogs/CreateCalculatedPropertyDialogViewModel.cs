using ContentExplorer.Helpers;
using System;

namespace ContentExplorer.CreateDialogs
{
    /// <summary>
    /// View model for the create calculated property dialog
    /// </summary>
    public class CreateCalculatedPropertyDialogViewModel : CreateDialogSingleTargetViewModelBase
    {
        #region Properties and constructors

        /// <summary>
        /// Gets and sets the currently selected value of the property name input
        /// </summary>
        public string PropertyNameValue { get; set; }

        public CreateCalculatedPropertyDialogViewModel(TreeItemService treeItemService, IDirectoryInfoCollection targetDirectoryOptions)
            : base(treeItemService, targetDirectoryOptions.ContentDirectories)
        {
            FileNameCaption = "New calculated property name:";

            TitleText = "Create new calculated property";

            FileNameFormatGetter = (x) => "{0}.cs";

            this.YesCommandValidators.Add(new PropertyNotNullValidator(() => PropertyNameValue));
        }
        #endregion

        protected override bool ExecuteYesCommand(object p, string selectedTargetFullName)
        {
            string template = TemplateFileHelper.GetFilledTemplate_CalculatedProperty(
                TargetPathModel.SelectedDirectoryInfo.Module?.ModuleName,
                TargetPathModel.SelectedDirectoryInfo.Module?.ModuleProject,
                FileNameValue,
                PropertyNameValue);

            this.m_treeItemService.CreateFile(selectedTargetFullName, template);
            return true;
        }

        /// <summary>
        /// A validator for the property name input, it not null, or whitespace.
        /// </summary>
        public class PropertyNotNullValidator : StringNotNullValidator
        {
            public override string ValidationErrorMessage => "Property name is missing";

            public PropertyNotNullValidator(Func<string> valueGetter)
               : base(valueGetter)
            {
            }
        }
    }
}
