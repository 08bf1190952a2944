/*
 * Builds a create-file dialog around exactly one pair of target-directory selector and file-name
 * input, registered in the shared TextListModel. The pair's caption, typed value and format
 * pattern are exposed as flat properties for binding. The constructor passes the directory options
 * through the overridable TargetDirectoryOptionsFilter before building the selector. It then adds
 * three validators that the Yes command checks in list order: a target is selected, the resulting
 * file does not already exist, and the name is valid.
 */
using ContentExplorer.Helpers;
using System.Collections.Generic;
using System.Linq;

namespace ContentExplorer
{
    public abstract class CreateDialogMultiTargetViewModelBase : CreateDialogViewModelBase
    {
        /// <summary>
        /// SingleOrDefault returns null when no model was added and throws when there are several;
        /// the constructor adds exactly one pair, so both properties resolve to that pair.
        /// </summary>
        public TargetPathTemplateModel TargetPathModel => TextListModel.TargetPathModels.SingleOrDefault();
        public FileNameInputModel FileInputModel => TextListModel.FileNameInputs.SingleOrDefault();
        public string FileNameCaption { get => FileInputModel.FileNameCaption; set => FileInputModel.FileNameCaption = value; }
        public string FileNameValue { get => FileInputModel.FileNameValue; set => FileInputModel.FileNameValue = value; }
        public System.Func<ContentDirectoryInfo, string> FileNameFormatGetter { get => FileInputModel.FileNameFormatGetter; set => FileInputModel.FileNameFormatGetter = value; }

        public CreateDialogMultiTargetViewModelBase(TreeItemService treeItemService, List<ContentDirectoryInfo> targetDirectoryOptions) : base(treeItemService)
        {
            // The filter is virtual and runs inside this base constructor, so an override executes
            // before the derived constructor body and cannot rely on anything that body sets.
            var targetPathTemplateModel = new TargetPathSingleTemplateModel(TargetDirectoryOptionsFilter(targetDirectoryOptions).ToList());
            var fileNameInputModel = new FileNameInputModel("");
            TextListModel.AddInput(targetPathTemplateModel, fileNameInputModel);

            YesCommandValidators.Add(new TargetPathNotNullValidator(targetPathTemplateModel));
            YesCommandValidators.Add(new TargetFileNotExistValidator(TextListModel));
            YesCommandValidators.Add(new ValidFileNameValidator(fileNameInputModel));
        }
    }
}
