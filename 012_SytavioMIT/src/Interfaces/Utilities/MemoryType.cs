/*
 * Enumerates memory kinds stored in one byte: internal flash, external flash and boot.
 */
namespace Sytavio.MIT.Interfaces.Utilities
{
    public enum MemoryType : byte
    {
        FlashInternal = 0,
        FlashExternal = 1,
        Boot = 2
    }
}
