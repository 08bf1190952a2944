/*
 * Pairs target-directory models with file-name inputs and derives every file path these pairs
 * produce. Changing a name or a target raises a TextList change, so the displayed list of file
 * names is rebuilt. GetFullNames skips any pair whose name holds characters invalid in file names.
 * For each remaining pair, it formats the pair's pattern with the typed name for each selected
 * directory and combines the result with that directory's path.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

namespace ContentExplorer
{
    public class TextListTemplateModel : NotificationObject
    {
        private string m_textListCaption;
        /// <summary>
        /// Keyed by the target model, so each model can be paired only once; adding it again
        /// throws.
        /// </summary>
        public Dictionary<TargetPathTemplateModel, FileNameInputModel> Inputs { get; }
        public List<TargetPathTemplateModel> TargetPathModels => Inputs.Select(x => x.Key).ToList();
        public List<FileNameInputModel> FileNameInputs => Inputs.Select(x => x.Value).ToList();
        public string TextListCaption
        {
            get => m_textListCaption;
            set => SetAndRaise(ref m_textListCaption, value, nameof(TextListCaption));
        }
        /// <summary>
        /// Rebuilt from GetFullNames on every read and shows only the file-name part of each path.
        /// </summary>
        public ObservableCollection<string> TextList => new(GetFullNames().Select(x => Path.GetFileName(x.FullName)));

        public TextListTemplateModel(params (TargetPathTemplateModel, FileNameInputModel)[] inputs)
        {
            Inputs = new();
            TextListCaption = "Files to be created:";
            foreach (var (targetPathModel, fileNameInputModel) in inputs)
            {
                AddInput(targetPathModel, fileNameInputModel);
            }
        }

        public void AddInput(TargetPathTemplateModel targetPathModel, FileNameInputModel fileNameInputModel)
        {
            Inputs.Add(targetPathModel, fileNameInputModel);
            // Handlers are never removed, so the input and target models keep this instance
            // reachable while they live.
            fileNameInputModel.FileNameChanged += (s, e) => RaisePropertyChanged(nameof(TextList));
            targetPathModel.TargetPathChanged += (s, e) => RaisePropertyChanged(nameof(TextList));
        }

        public List<SelectedTarget> GetFullNames()
        {
            Dictionary<string, ContentDirectoryInfo> selectedTargetDict = new();
            foreach (var input in this.Inputs)
            {
                var fileNameInputModel = input.Value;
                var fileName = fileNameInputModel.FileNameValue;
                // A single invalid character drops the whole pair from the result; an empty name
                // passes this check.
                if (fileName.Intersect(Path.GetInvalidFileNameChars()).Any())
                    continue;

                foreach (var selectedDirectory in input.Key.SelectedDirectoryInfos)
                {
                    // With directory "Content\Sales", pattern "{0}CardView.xml" and name "Order",
                    // the path is "Content\Sales\OrderCardView.xml".
                    var fullName = Path.Combine(selectedDirectory.FullName, string.Format(fileNameInputModel.FileNameFormatGetter(selectedDirectory), fileName));
                    // Two selections yielding the same path make Add throw ArgumentException.
                    selectedTargetDict.Add(fullName, selectedDirectory);
                }
            }

            return selectedTargetDict.Select(x => new SelectedTarget(x.Key, x.Value)).ToList();
        }
    }

    /// <summary>
    /// Pairs a computed file path with the directory it was derived from.
    /// </summary>
    public record SelectedTarget(string FullName, ContentDirectoryInfo DirectoryInfo);
}
