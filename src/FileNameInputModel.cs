/*
 * Holds one file-name input: a caption, the typed name and a per-directory format pattern. Each
 * assignment to FileNameValue raises FileNameChanged, even when the value is unchanged, instead of
 * a property-changed notification. The default pattern returns an empty string for any directory.
 */
namespace ContentExplorer
{
    public class FileNameInputModel : NotificationObject
    {
        private string m_fileNameValue = "";

        public event System.EventHandler FileNameChanged;

        public string FileNameCaption { get; set; }
        public string FileNameValue
        {
            get => m_fileNameValue;
            set
            {
                m_fileNameValue = value;
                FileNameChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        public System.Func<ContentDirectoryInfo, string> FileNameFormatGetter { get; set; } = x => "";

        public FileNameInputModel(string fileNameCaption)
        {
            FileNameCaption = fileNameCaption;
        }
    }
}
