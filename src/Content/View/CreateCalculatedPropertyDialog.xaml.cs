/*
 * An empty dialog shell built on CEDialogWindow; its constructor only loads the XAML markup, which
 * declares no content of its own.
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
