/*
 * Declares a long operation that Setup configures with a board and data-flash memory areas, and
 * whose outcome Result exposes as an ISRecord.
 */
namespace Sytavio.Sidekick.Diagnostics.Interfaces
{
    using CTI.Sidekick.SidekickPC.IHostInterface;
    using CTI.SRec;
    using MIT.Interfaces.Utilities;

    public interface IDataReader : ILongOperation
    {
        ISRecord Result { get; }

        void Setup(
            BoardId board,
            MemoryArea[] dataFlashAreas);
    }
}
