/*
 * Defines dialog validators whose Validate method returns an error message when a check fails and
 * null when the input passes. The file name and target path checks read models handed to their
 * constructors. The existing-file check also looks at the file system. ValueValidatorBase holds a
 * getter instead of a value, so each Validate call reads the value as it is at that moment, not
 * when the validator was built.
 */
using System;
using System.Linq;
using System.IO;
using ContentExplorer.CreateDialogs;

namespace ContentExplorer
{
    #region File Name Validators
    public class ValidFileNameValidator : IDialogValidator
    {
        private FileNameInputModel m_inputModel;
        public ValidFileNameValidator(FileNameInputModel inputModel)
        {
            m_inputModel = inputModel;
        }

        public string Validate()
        {
            // A null or empty name fails here first, so the invalid-character check below never
            // calls ToCharArray on null.
            if (string.IsNullOrEmpty(m_inputModel.FileNameValue))
            {
                return "File name is missing";
            }

            // Any character in the platform's invalid file name set fails the name, wherever it
            // appears in the name.
            if (Path.GetInvalidFileNameChars().Intersect(m_inputModel.FileNameValue.ToCharArray()).Any())
            {
                return "File name contains invalid characters";
            }

            return null;
        }
    }

    public class TargetPathNotNullValidator : IDialogValidator
    {
        private TargetPathTemplateModel m_targetPathModel;

        public TargetPathNotNullValidator(TargetPathTemplateModel targetPathModel)
        {
            m_targetPathModel = targetPathModel;
        }
        public string Validate()
        {
            if(m_targetPathModel.SelectedDirectories.IsNullOrEmpty())
                return "No target path is selected";
            return null;
        }
    }

    public class TargetFileNotExistValidator : IDialogValidator
    {
        private TextListTemplateModel m_textListModel;

        public TargetFileNotExistValidator(TextListTemplateModel textListModel)
        {
            m_textListModel = textListModel;
        }

        public string Validate()
        {
            var targetFiles = m_textListModel.GetFullNames().Select(x => x.FullName);
            // Returns at the first target that already exists, so the message names only that one
            // file even if others also exist.
            foreach (var targetFile in targetFiles)
            {
                if (File.Exists(targetFile))
                {
                    // The full path is split for the message, so "C:\a\b.txt" reports b.txt in
                    // C:\a.
                    var directoryName = Path.GetDirectoryName(targetFile);
                    var fileName = Path.GetFileName(targetFile);
                    return $"File with name {fileName} already exists in {directoryName}";
                }
            }
            return null;
        }
    }
    #endregion

    #region TypeValidators

    public abstract class ValueValidatorBase<T> : IDialogValidator
    {
        protected Func<T> ValueGetter { get; }
        public ValueValidatorBase(Func<T> valueGetter)
        {
            ValueGetter = valueGetter;
        }
        public abstract string Validate();
    }

    #region	string
    public class StringNotNullValidator : ValueValidatorBase<string>, IDialogValidator
    {
        public StringNotNullValidator(Func<string> valueGetter) : base(valueGetter)
        {
        }

        /// <summary>
        /// Virtual so a derived validator can reuse the check with its own message.
        /// </summary>
        public virtual string ValidationErrorMessage => "Value is null";
        public override string Validate()
        {
            if (ValueGetter.Invoke().IsNullOrEmpty())
            {
                return ValidationErrorMessage;
            }
            return null;
        }
    }
    #endregion

    #endregion
}
