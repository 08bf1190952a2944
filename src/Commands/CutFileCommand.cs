/*
 * Marks a cuttable file entry as cut. Both paste commands delete a source file after copying it
 * when that path's item reports IsCut.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using ContentExplorer.Helpers;
    using SharedExplorer.Commands.Base;
    using SharedExplorer.Helpers;

    public class CutFileCommand : FileEntryCommandBase<ICuttable>
    {
        public CutFileCommand(ICuttable owner) : base(owner)
        {
        }

        public override void Execute()
        {
            TypedOwner.IsCut = true;
        }
    }
}
