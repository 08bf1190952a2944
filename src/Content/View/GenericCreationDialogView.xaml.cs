/*
 * A dialog shell on CEDialogWindow; the constructor only loads its XAML, whose ContentTemplate
 * holds the controls and bindings.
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
