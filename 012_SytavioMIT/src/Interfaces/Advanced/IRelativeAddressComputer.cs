/*
 * Converts between absolute and sector-relative addresses; the absolute form needs a ushort sector
 * index plus a uint relative address.
 */
namespace Sytavio.MIT.Interfaces.Advanced {

    public interface IRelativeAddressComputer {

        uint ComputeRelativeAddress (uint absolute_address);

        uint ComputeAbsoluteAddress (ushort sector, uint relative_address);

        uint SectorSize { get; }
    }
}
