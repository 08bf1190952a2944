/*
 * Binds a command to a file entry, but its Execute body is empty, so running it changes nothing.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using System.Windows;

    public class CopyFileCommand : FileEntryCommandBase<IFileEntry>
    {
        public CopyFileCommand(IFileEntry owner) : base(owner)
        {
        }

        public override void Execute()
        {
        }
    }
}
