/*
 * Declares sending a byte array to an address on a board, with a bool result.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using CTI.Sidekick.SidekickPC.IHostInterface;

    public interface IMemorySetSender
    {
        bool Send(
            BoardId board, 
            uint address,
            byte [] contents);
    }
}
