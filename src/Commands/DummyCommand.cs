/*
 * A placeholder command that always reports it can execute and does nothing when run.
 */
namespace ContentExplorer.Commands
{
    using SharedExplorer;

    public class DummyCommand : OwnedCommand
    {
        public DummyCommand() : base("")
        {
        }

        public override bool CanExecute()
        {
            return true;
        }

        public override void Execute()
        {
        }
    }
}
