namespace ContentExplorer
{
    /// <summary>
    /// Windows virtual-key codes used by the keyboard hook handlers.
    /// </summary>
    public enum VirtualKeyCode : uint
    {
        ESC = 0x1B,
    }
}
