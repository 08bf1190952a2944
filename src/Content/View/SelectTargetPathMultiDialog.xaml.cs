/*
 * An empty dialog shell derived from CEDialogWindow; the constructor only loads its XAML, which
 * declares no controls.
 */
namespace ContentExplorer.Content.View
{
    using ContentExplorer.Components;

    /// <summary>
    /// Interaction logic for SelectTargetPathMultiDialog.xaml
    /// </summary>
    public partial class SelectTargetPathMultiDialog : CEDialogWindow
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SelectTargetPathMultiDialog"/> class.
        /// </summary>
        public SelectTargetPathMultiDialog() : base()
        {
            this.InitializeComponent();
        }
    }
}
