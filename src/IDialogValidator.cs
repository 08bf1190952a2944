/*
 * Contract with a single Validate method that returns a string.
 */
namespace ContentExplorer
{
    public interface IDialogValidator
    {
        string Validate();
    }
}
