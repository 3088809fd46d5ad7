/*
 * Declares a lookup that returns a byte array for a given board, start address and length.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using CTI.Sidekick.SidekickPC.IHostInterface;

    public interface IMemoryInspector
    {
        byte [] Inspect(
            BoardId board, 
            uint address, 
            uint length);
    }
}
