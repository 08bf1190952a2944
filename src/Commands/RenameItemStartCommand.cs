/*
 * Starts inline renaming of a file by feeding a synthetic F2 key-up into WPF input, the same key
 * the tree view uses to reveal its rename box.
 */
namespace ContentExplorer.Commands
{
    using ContentExplorer.CreateDialogs;
    using SharedExplorer.Commands.Base;
    using System.Windows;
    using System.Windows.Input;

    public class RenameItemStartCommand : FileEntryCommandBase<IFileEntry>
    {
        public RenameItemStartCommand(IFileEntry owner) : base(owner)
        {
        }

        public override void Execute()
        {
            KeyEventArgs eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.F2)
            {
                RoutedEvent = UIElement.KeyUpEvent
            };

            // The event carries timestamp 0 and the primary keyboard's active source, so it
            // behaves like a real F2 release on the focused element.
            InputManager.Current.ProcessInput(eventArgs);
        }
    }
}
