/*
 * An empty CEDialogWindow shell; its constructor just loads XAML markup that adds no content of
 * its own.
 */
namespace ContentExplorer.Content.View
{
    using ContentExplorer.Components;

    /// <summary>
    /// Interaction logic for YesNoDialog.xaml
    /// </summary>
    public partial class YesNoDialog : CEDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="YesNoDialog"/> class.
        /// </summary>
        public YesNoDialog()
        {
            this.InitializeComponent();
        }
    }
}
