/*
 * A CEDialogWindow shell; its constructor just loads the XAML markup, whose ContentTemplate shows
 * the message and the Yes and No buttons.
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
