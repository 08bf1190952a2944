/*
 * A dialog shell built on CEDialogWindow; its constructor only loads the XAML markup, whose
 * ContentTemplate lays out the dialog.
 */
namespace ContentExplorer.Content.View
{
    using ContentExplorer.Components;

    /// <summary>
    /// Interaction logic for CreateCalculatedPropertyDialog.xaml
    /// </summary>
    public partial class CreateCalculatedPropertyDialog: CEDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateCalculatedPropertyDialog"/> class.
        /// </summary>
        public CreateCalculatedPropertyDialog() : base()
        {
            this.InitializeComponent();
        }
    }
}
