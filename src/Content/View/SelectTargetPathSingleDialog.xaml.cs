/*
 * Code-behind for the single target path dialog; the constructor only loads its XAML content.
 */
namespace ContentExplorer.Content.View
{
    /// <summary>
    /// Interaction logic for SelectTargetPathSingleDialog.xaml
    /// </summary>
    public partial class SelectTargetPathSingleDialog
    {
        public SelectTargetPathSingleDialog()
        {
            this.InitializeComponent();
        }
    }
}
