/*
 * Byte-sized virtual directory kinds: None is zero, and the ten named kinds are numbered one
 * through ten.
 */
namespace ContentExplorer.Content.Constants
{
    public enum VirtualDirectoryEnum : byte
    {
        None = 0x00,
        RequestHandlers = 0x01,
        Database = 0x02,
        Repositories = 0x03,
        ApplicationServices = 0x04,
        DomainServices = 0x05,
        Tests = 0x06,
        BackgroundProcess = 0x07,
        TaskManager = 0x08,
        Entities = 0x09,
        Views = 0x0a
    }
}
