/*
 * A CEDialogWindow shell whose constructor only loads its XAML markup; the controls are declared
 * there, and no logic is defined in this class.
 */
namespace ContentExplorer.Content.View
{
    using ContentExplorer.Components;

    /// <summary>
    /// Interaction logic for CreateDirectoryDialog.xaml
    /// </summary>
    public partial class CreateDirectoryDialog: CEDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateDirectoryDialog"/> class.
        /// </summary>
        public CreateDirectoryDialog() : base()
        {
            this.InitializeComponent();
        }
    }
}
