/*
 * Declares a long operation set up with a board, a start address and bytes, which reports its
 * outcome through WriteSuccess.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using CTI.Sidekick.SidekickPC.IHostInterface;

    public interface IDataWriter : ILongOperation
    {
        bool WriteSuccess { get; }

        void Setup(BoardId board, uint startAddress, 
            byte[] contentsToWrite);
    }
}
