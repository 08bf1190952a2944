/*
 * Starts inline renaming of a folder by feeding a synthetic F2 key-up into WPF input. A CETreeView
 * handles that key-up by showing its rename text box.
 */
namespace ContentExplorer.Commands
{
    using SharedExplorer.Commands.Base;
    using System.Windows;
    using System.Windows.Input;

    public class RenameFolderStartCommand : DirectoryInfoCollectionCommandBase<IDirectoryInfoCollection>
    {
        public RenameFolderStartCommand(IDirectoryInfoCollection owner) : base(owner)
        {
        }

        public override void Execute()
        {
            KeyEventArgs eventArgs = new KeyEventArgs(Keyboard.PrimaryDevice, Keyboard.PrimaryDevice.ActiveSource, 0, Key.F2)
            {
                RoutedEvent = UIElement.KeyUpEvent
            };

            // ProcessInput routes the event from the keyboard's active source, so it goes to the
            // element that currently has focus.
            InputManager.Current.ProcessInput(eventArgs);
        }
    }
}
