/*
 * Forwards sector selection and memory reads to the static DaasAPI, so callers can depend on
 * IDaasLib instead of the static calls.
 */
using Sytavio.RENBETIX.Daas;

namespace Sytavio.Bridge.Utilities
{
    /// <summary>
    /// MIT specific.
    /// Implements the interface to call DaasLib functions
    /// </summary>
    public class DaasLib : IDaasLib
    {
        public DaasLib()
        {
        }

        /// <summary>
        /// The API takes the byte-order flag as a byte here, so true becomes 1 and false becomes 0;
        /// SendRead passes the bool unchanged.
        /// </summary>
        public GeneralResult SelectSectorAddress(short i16PortNr, ushort sectorAddress, bool high_byte_first)
        {
            return DaasAPI.SelectSectorAddress(i16PortNr, sectorAddress, high_byte_first ? (byte)1 : (byte)0);
        }

        public GeneralResult SendRead(short port, uint start_address, ushort size, ref byte[] output_buffer, bool high_byte_first)
        {
            return DaasAPI.SendRead(port, start_address, size, ref output_buffer, high_byte_first);
        }
    }
}
