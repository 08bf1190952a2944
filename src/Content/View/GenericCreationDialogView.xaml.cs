/*
 * An empty dialog shell on CEDialogWindow; the constructor only loads its XAML, and that markup
 * adds no controls or bindings.
 */
namespace ContentExplorer.Content.View
{
    using ContentExplorer.Components;

    /// <summary>
    /// Interaction logic for GenericCreationDialogView.xaml
    /// </summary>
    public partial class GenericCreationDialogView: CEDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GenericCreationDialogView"/> class.
        /// </summary>
        public GenericCreationDialogView() : base()
        {
            this.InitializeComponent();
        }
    }
}
