/*
 * Code-behind for a dialog where choosing the query radio button forces the generate-response
 * check box on and locks it. Clearing the radio button restores the earlier choice. Both handlers
 * are attached in OnApplyTemplate, and a cached flag carries the prior state from Checked to
 * Unchecked.
 */
using System.Windows;
using System.Windows.Controls;

namespace ContentExplorer.Content.View
{
    /// <summary>
    /// Interaction logic for CreateRequestDialog.xaml
    /// </summary>
    public partial class CreateRequestDialog
    {
        private bool generateResponseCheckBoxIsCheckedCache = false;

        public CreateRequestDialog()
        {
            this.InitializeComponent();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.queryRadioButton.Checked +=
                (s, e) =>
                {
                    // An indeterminate (null) check state is saved as false, so leaving the query
                    // option restores an unchecked box in that case.
                    generateResponseCheckBoxIsCheckedCache = generateResponseCheckBox?.IsChecked ?? false;
                    this.generateResponseCheckBox.IsChecked = true;
                    this.generateResponseCheckBox.IsEnabled = false;
                };

            this.queryRadioButton.Unchecked +=
                (s, e) =>
                {
                    this.generateResponseCheckBox.IsChecked = generateResponseCheckBoxIsCheckedCache;
                    this.generateResponseCheckBox.IsEnabled = true;
                };
        }
    }
}
